/*
 * Reveals the sprites one by one with a fade, and also pulses every sprite on its own schedule;
 * both restart on Start and whenever the object is enabled. Each sprite has a DelayTime record
 * that waits, runs a sine pulse over a fixed frame count, and then waits again.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class StarAnimation : MonoBehaviour
{
	public SpriteRenderer[] sprites;
	public int speed = 5;

	private SpriteRenderer[] spritesToAnimate;
	private int m_currentSpeed;
	private int m_currentIndex;
	private bool m_show;
	private DelayTime[] delayTimes;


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
		spritesToAnimate = new SpriteRenderer[sprites.Length];
		delayTimes = new DelayTime[sprites.Length];
		int idx = 0;
		foreach (SpriteRenderer renderer in sprites)
		{
			renderer.enabled = false;
			spritesToAnimate[idx] = null;

			delayTimes[idx] = new DelayTime();
			delayTimes[idx].spriteRenderer = renderer;
			// A pulse lasts 20 frames with 100 frames between pulses, and the first wait is 30
			// frames plus 10 per index, so sprite 2 starts after 50.
			delayTimes[idx].time = 20;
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

		for(int i = 0; i < delayTimes.Length; i++)
		{
			DelayTime time = delayTimes[i];
			if(time != null)
			{
				if(time.currentDelay > 0)
				{
					time.currentDelay--;
				}
				else
				{
					// t is taken before the reset, so the frame that reaches 20 uses t 1, and the
					// next pulse resumes from currentTime 1.
					float t = (float)time.currentTime/(float)time.time;
					if(time.currentTime == time.time)
					{
						time.currentTime = 0;
						time.currentDelay = time.delay;
					}
					// val rises from 0 to about 1 at mid-pulse and back, scaling the sprite up to
					// 1.25 and raising alpha to about 2; this runs after the fade loop, so it sets
					// the final color on pulsing frames.
					float val = Mathf.Sin(t * 3.14f);
					time.spriteRenderer.transform.localScale = new Vector3(1f + val * 0.25f, 1f + val * 0.25f);
					foreach(Material m in time.spriteRenderer.materials)
					{
						m.color = new Color(1f, 1f, 1f, 1f + val);
					}
					time.currentTime++;
				}
			}
		}
	}
}

class DelayTime
{
    public int delay;
    public int currentDelay;

	public int time;
	public int currentTime;
	public SpriteRenderer spriteRenderer;
}
