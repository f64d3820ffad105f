/*
 * After Show, reveals the sprites one after another and fades each from an alpha above 1 down
 * toward 1; Hide turns them all off and stops the animation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CoinShowAnimation : MonoBehaviour
{
	public SpriteRenderer[] sprites;
	public int speed = 5;

	private SpriteRenderer[] spritesToAnimate;
	private int m_currentSpeed;
	private int m_currentIndex;
	private bool m_show;


	private void Start()
	{
	}

	private void OnEnable()
	{
	}

	public void Show()
	{
		m_show = true;
		m_currentSpeed = 0;
		m_currentIndex = 0;
		Reset();
	}

	public void Hide()
	{
		m_show = false;
		Reset();
	}

	private void Reset()
	{
		spritesToAnimate = new SpriteRenderer[sprites.Length];
		int idx = 0;
		foreach (SpriteRenderer renderer in sprites)
		{
			renderer.enabled = false;
			spritesToAnimate[idx] = null;
			idx++;
		}
	}

	private void Update()
	{
		if(!m_show)
		{
			return;
		}

		// A sprite is revealed when the counter equals speed, so with speed 5 one appears every 6
		// frames.
		if(m_currentIndex < sprites.Length && m_currentSpeed == speed)
		{
			sprites[m_currentIndex].enabled = true;
			foreach(Material m in sprites[m_currentIndex].materials)
			{
				m.color = new Color(1, 1, 1, 2.5f);
			}
			spritesToAnimate[m_currentIndex] = sprites[m_currentIndex];
			m_currentIndex++;
			m_currentSpeed = 0;
		}
		else
		{
			m_currentSpeed++;
		}

		// Each frame, alpha moves halfway to 1, starting on the frame of the reveal: 2.5 becomes
		// 1.75, then 1.375. Renderer.materials gives this renderer its own material copies.
		for(int i = 0; i < spritesToAnimate.Length; i++)
		{
			SpriteRenderer renderer = spritesToAnimate[i];
			if(renderer != null)
			{
				foreach(Material m in renderer.materials)
				{
					float alpha = m.color.a;
					alpha += (1 - alpha) / 2;
					m.color = new Color(1f, 1f, 1f, alpha);
				}
			}
		}
	}
}
