/*
 * Plays the Sprite array as a frame animation at _Fps through a RendererWrapper, using
 * GetDeltaTime from UpdateInEditor. Enabling restarts playback at _StartFrame, or at a random
 * frame when that value is negative. Update2 advances a fractional frame counter. It pushes a
 * sprite only when the whole frame number changes, and with it the DynamicMaterial's material when
 * that component is active.
 */
using Assets.External_Assets.DORDELIX.core;
using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu("SpriteRenderer")]
public class SpriteSheet : UpdateInEditor {
	public int _Fps = 30;
	public bool _Loop = true;
    public int _StartFrame;
    public bool _EndFrameDisable = false;
    public bool _EndFrameSetActiveFalse = false;
    public Sprite[] m_Sprites;

    private RendererWrapper m_renderer;
	private int m_lastIndex = -1;
    private DynamicMaterial m_DynamicMaterial;
    private float m_CurrentTime;
    private bool m_Completed;

	void Start ()
	{
		m_renderer = new RendererWrapper();
        m_renderer.SetGameObject(this.gameObject);

		m_DynamicMaterial = GetComponent<DynamicMaterial>();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
        SetFrame();
    }

    private void SetFrame()
    {
        if (_StartFrame < 0)
        {
            GotoAndPlayRandom();
        }
        else
        {
            GotoAndPlay(_StartFrame);
        }
    }

    public void GotoAndPlay(int frame)
    {
        m_Completed = false;
        m_CurrentTime = frame;
    }

    public void GotoAndPlayRandom()
    {
        GotoAndPlay(Random.Range(0, m_Sprites.Length));
    }

	protected override void Update2 () {
		if(m_Completed || !m_renderer.IsRendererSupport() || m_Sprites == null || m_Sprites.Length == 0)
		{
	    	return;
		}

        // m_CurrentTime counts frames: at 30 fps, a 0.1 second step adds 3.
        m_CurrentTime += GetDeltaTime() * _Fps;

        int index = (int)m_CurrentTime;

        if (_Loop)
		{
			// Looping restarts at frame 0 and drops the fractional part.
			if (index > m_Sprites.Length - 1)
			{
				m_CurrentTime = 0;
				index = 0;
			}
		}
		else
		{
			// Without looping, the last frame is held and m_Completed stops further updates until
			// GotoAndPlay; the end options may deactivate the object or clear the sprite.
			if (index >= m_Sprites.Length)
			{
				index =  m_Sprites.Length - 1;
				m_Completed = true;
				if (_EndFrameSetActiveFalse)
			    {
				    this.gameObject.SetActive(false);
                }

				if(_EndFrameDisable)
				{
				    m_renderer.SetSprite(null);
				    return;
			    }
			}
		}

		if(m_lastIndex != index)
        {
            m_renderer.SetSprite(m_Sprites[index]);

	        if(m_DynamicMaterial != null && m_DynamicMaterial.isActiveAndEnabled)
			{
				m_renderer.SetMaterial(m_DynamicMaterial.GetMaterial());
			}

            m_lastIndex = index;
		}
	}
}
