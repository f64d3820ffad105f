/*
 * Menu entry with a locked or unlocked sprite and the progress markers that MainMenuScroller
 * fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuItem : MonoBehaviour
{
	public Image view;
	public Sprite locked;
	public Sprite unlocked;
	public GameObject[] progressItems;

	public void SetLocked(bool loc)
	{
		view.sprite = loc ? locked : unlocked;
	}
}
