/*
 * UI Image variant of the star effect: Show resets a staggered pulse for each image, and as each
 * pulse begins the DynamicMaterialAnimator on that image restarts. Reset disables every animator,
 * so each image needs that component. The pulse scales each image up to 1.1 and raises its color's
 * alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class StarAnimationImage : MonoBehaviour
{
	public UnityEngine.UI.Image[] sprites;
	public int speed = 5;

	private UnityEngine.UI.Image[] spritesToAnimate;
	private int m_currentSpeed;
	private int m_currentIndex;
	private bool m_show;
	private DelayTime2[] delayTimes;


	private void Start()
	{
		Show();
	}

	private void OnEnable()
	{
		Show();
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
		spritesToAnimate = new UnityEngine.UI.Image[sprites.Length];
		delayTimes = new DelayTime2[sprites.Length];
		int idx = 0;
		foreach (UnityEngine.UI.Image renderer in sprites)
		{
	        renderer.gameObject.GetComponent<DynamicMaterialAnimator>().enabled = false;
			spritesToAnimate[idx] = null;

			delayTimes[idx] = new DelayTime2();
			delayTimes[idx].spriteRenderer = renderer;
			// Pulses last 30 frames with 100-frame gaps; the first wait is 30 frames plus 10 per
			// index, so image 3 waits 60.
			delayTimes[idx].time = 30;
			delayTimes[idx].currentTime = 0;
            delayTimes[idx].currentDelay = 30 + idx * 10;
			delayTimes[idx].delay = 100;

			idx++;
		}
	}

	private void Update()
	{
		if(!m_show)
		{
			return;
		}

		if(m_currentIndex < sprites.Length && m_currentSpeed == speed)
		{
			spritesToAnimate[m_currentIndex] = sprites[m_currentIndex];
			m_currentIndex++;
			m_currentSpeed = 0;
		}
		else
		{
			m_currentSpeed++;
		}

		for(int i = 0; i < spritesToAnimate.Length; i++)
		{
			UnityEngine.UI.Image renderer = spritesToAnimate[i];
			if(renderer != null)
			{
                
			}
		}

		for(int i = 0; i < delayTimes.Length; i++)
		{
			DelayTime2 time = delayTimes[i];
			if(time != null)
			{
				if(time.currentDelay > 0)
				{
					time.currentDelay--;
				}
				else
				{
					// Trace of one pulse: currentTime 15 gives t 0.5 and val near 1, so scale
					// about 1.1 and alpha about 2.5; at 30, t is 1, currentTime resets and the
					// 100-frame wait begins.
					float t = (float)time.currentTime/(float)time.time;
					if(time.currentTime == time.time)
					{
						time.currentTime = 0;
						time.currentDelay = time.delay;
					}
					float val = Mathf.Sin(t * 3.14f);
					time.spriteRenderer.transform.localScale = new Vector3(1f + val * 0.1f, 1f + val * 0.1f);
                    time.spriteRenderer.color = new Color(1f, 1f, 1f, 1f + val * 1.5f);
                    // currentTime is 1 once in each pulse (the first pulse counts from 0, later
                    // ones from 1), so the animator restarts once per pulse.
                    if (time.currentTime == 1)
                    {
                        time.spriteRenderer.gameObject.GetComponent<DynamicMaterialAnimator>().enabled = true;
                        time.spriteRenderer.gameObject.GetComponent<DynamicMaterialAnimator>().ResetBrightnessAnimation();
                    }
					time.currentTime++;
				}
			}
		}
	}
}

/// <summary>
/// Per-image pulse state: delay and time are fixed frame counts, and currentDelay and currentTime
/// count within them.
/// </summary>
class DelayTime2
{
    public int delay;
    public int currentDelay;

	public int time;
	public int currentTime;
	public UnityEngine.UI.Image spriteRenderer;
}
