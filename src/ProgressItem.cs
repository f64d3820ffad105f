/*
 * Shows one progress marker in one of four looks, big or small and full or empty, by enabling only
 * that image; OnValidate re-applies isFull after inspector edits.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressItem : MonoBehaviour
{
	public bool isBigSize;
	public bool isFull;
	public Image emptyBig;
	public Image fullBig;
	public Image emptySmall;
	public Image fullSmall;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	void OnValidate()
	{
		// Waits until all four images are assigned, since SetFulll uses each of them.
		if (emptyBig != null && fullBig != null && emptySmall != null && fullSmall != null)
		{
			SetFulll(isFull);
		}
	}

	/// <summary>
	/// Exactly one image ends up enabled, chosen by isBigSize and full; isFull keeps the state for
	/// OnValidate.
	/// </summary>
	public void SetFulll(bool full)
	{
		isFull = full;
		if (full)
		{
			if (isBigSize)
			{
				emptyBig.enabled = false;
				fullBig.enabled = true;
				emptySmall.enabled = false;
				fullSmall.enabled = false;
			}
			else
			{
				emptyBig.enabled = false;
				fullBig.enabled = false;
				emptySmall.enabled = false;
				fullSmall.enabled = true;
			}
		}
		else
		{
			if (isBigSize)
			{
				emptyBig.enabled = true;
				fullBig.enabled = false;
				emptySmall.enabled = false;
				fullSmall.enabled = false;
			}
			else
			{
				emptyBig.enabled = false;
				fullBig.enabled = false;
				emptySmall.enabled = true;
				fullSmall.enabled = false;
			}
		}
	}
}
