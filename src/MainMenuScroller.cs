/*
 * Drives the level map menu. Each frame, the panel's horizontal position scrolls several parallax
 * layers. SetLevel fills progress markers and locks menu items up to a level, and SelectLevel
 * moves the panel to a level and places the selector. Each menu item holds ten levels. Level 1 and
 * the multiples of ten are slot positions that sit at the item itself rather than at a progress
 * marker.
 */
using UnityEngine;

public class MainMenuScroller : MonoBehaviour
{
	/// <summary>
	/// Caps: SetLevel clamps to 69 and SelectLevel clamps to 59.
	/// </summary>
	private const int MAX_LEVEL_VIEW = 69;
	private const int MAX_LEVEL_SELECT = 59;

	public GameObject levelSelector;

	public Transform paralax;
	public Transform paralaxCity;
	public Transform paralaxSvetoRieka;
	public Transform paralaxSvetloDomy;
	public Transform paralaxCierneDomy;
	public Transform paralaxSvetla;

	public GameObject[] menuItems;

	public RectTransform panel;

	// Use this for initialization
	void Start()
	{

	}

	public uint playerLevel = 1;

	/// <summary>
	/// On each inspector edit, applies playerLevel to both the progress display and the scroll
	/// position.
	/// </summary>
	void OnValidate()
	{
		SetLevel((int)playerLevel);
		SelectLevel(playerLevel);
	}

	// Update is called once per frame
	void Update()
	{
		// Each layer moves by its own fraction of the panel's x and keeps its y: a panel x of
		// -1000 puts paralax at -150, paralaxCity at -300 and paralaxCierneDomy at -450.
		// paralaxSvetla is given paralaxCity's y.
		Vector2 tmpPos = new Vector2(panel.anchoredPosition.x * 0.15f, paralax.localPosition.y);
		paralax.localPosition = tmpPos;

		tmpPos = new Vector2(panel.anchoredPosition.x * 0.25f, paralaxCity.localPosition.y);
		paralaxSvetla.localPosition = tmpPos;

		tmpPos = new Vector2(panel.anchoredPosition.x * 0.3f, paralaxCity.localPosition.y);
		paralaxCity.localPosition = tmpPos;

		tmpPos = new Vector2(panel.anchoredPosition.x * 0.2f, paralaxSvetloDomy.localPosition.y);
		paralaxSvetloDomy.localPosition = tmpPos;

		tmpPos = new Vector2(panel.anchoredPosition.x * 0.2f, paralaxSvetoRieka.localPosition.y);
		paralaxSvetoRieka.localPosition = tmpPos;

		tmpPos = new Vector2(panel.anchoredPosition.x * 0.45f, paralaxCierneDomy.localPosition.y);
		paralaxCierneDomy.localPosition = tmpPos;
	}

	public void SelectLevel(uint level)
	{
		if (level >= MAX_LEVEL_SELECT)
		{
			level = MAX_LEVEL_SELECT;
		}

		// Keeps the panel's y; for slot levels, GetPositionByLevel has already set the x as well.
		Vector2 tmpPos = new Vector2(GetPositionByLevel(level).x, panel.anchoredPosition.y);
		panel.anchoredPosition = tmpPos;

		SelectLevelWithSelector(level);
	}

	/// <summary>
	/// The selector marks the level after the given one. It is hidden when that next level is a
	/// slot, so levels 0 and 9 hide it. Otherwise it sits at the next level's position negated
	/// back, which is the item plus marker local position.
	/// </summary>
	private void SelectLevelWithSelector(uint level)
	{
		if (IsSelectSlot(level + 1))
		{
			levelSelector.SetActive(false);
		}
		else
		{
			levelSelector.SetActive(true);
			Vector2 levelCenter = GetPositionByLevel(level + 1);
			Vector2 negativePosition = new Vector2(-levelCenter.x, -levelCenter.y);
			levelSelector.transform.localPosition = negativePosition;
		}
	}

	private Vector2 GetPositionByLevel(uint level)
	{
		// Ten levels per item, capped at item 6: level 37 uses item 3 and level 65 uses item 6.
		int menuItemIndex = (int)level / 10;
		if (menuItemIndex > 6)
		{
			menuItemIndex = 6;
		}
		bool isSlot = IsSelectSlot(level);
		GameObject menuItem = menuItems[menuItemIndex];
		Vector2 position;
		if (isSlot)
		{
			position = new Vector2(-menuItem.transform.localPosition.x, -menuItem.transform.localPosition.y);
			// For slot levels this also moves the panel across directly, keeping its y, as a side
			// effect of computing the position.
			panel.anchoredPosition = new Vector2(position.x, panel.anchoredPosition.y);
		}
		else
		{
			MainMenuItem mainMenuItemComponent = menuItem.GetComponent<MainMenuItem>();
			// Non-slot levels never end in 0, so this cannot wrap below zero: level 37 takes
			// marker index 6.
			uint exactLevel = (level % 10) - 1;
			GameObject progressItem = mainMenuItemComponent.progressItems[exactLevel];
			float x = menuItem.transform.localPosition.x + progressItem.transform.localPosition.x;
			float y = menuItem.transform.localPosition.y + progressItem.transform.localPosition.y;
			// Negated like the slot case; SelectLevel uses the x as the panel position.
			position = new Vector2(-x, -y);
		}
		return position;
	}

	private bool IsSelectSlot(uint level)
	{
		// True for level 1 and every multiple of ten.
		return level % 10 == 0 || level == 1;
	}

	public void SetLevel(int level)
	{
		if (level >= MAX_LEVEL_VIEW)
		{
			level = MAX_LEVEL_VIEW;
		}
		// At level 23, items 0 and 1 get all markers full and item 2 fills markers 0 to 2. Items 3
		// and up stay empty and locked, since 30 > 23. At level 20, item 2 is unlocked but shows
		// no filled marker.
		for (int i = 0; i < menuItems.Length; i++)
		{
			GameObject menuItem = menuItems[i];
			MainMenuItem componentMenuItem = menuItem.GetComponent<MainMenuItem>();
			bool isSelectSlot = level % 10 == 0;
			for (int j = 0; j < componentMenuItem.progressItems.Length; j++)
			{

				int localLvl = level % 10 - 1;
				ProgressItem progressItem = componentMenuItem.progressItems[j].GetComponent<ProgressItem>();
				if (((level / 10) > i))
				{
					progressItem.SetFulll(true);
				}
				else if ((level / 10) > i - 1 && !isSelectSlot)
				{
					if (j > localLvl)
					{
						progressItem.SetFulll(false);
					}
					else
					{
						progressItem.SetFulll(true);
					}
				}
				else
				{
					progressItem.SetFulll(false);
				}
			}
			componentMenuItem.SetLocked(i * 10 > level);
		}
		// Places the selector after the clamped level without moving the panel.
		SelectLevelWithSelector((uint)level);
	}
}
