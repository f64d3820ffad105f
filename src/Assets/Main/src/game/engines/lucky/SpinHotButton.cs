/*
 * Turns the spin button's fire effect on or off by activating or deactivating _FireAnimation.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.lucky {
public class SpinHotButton : UnityEngine.MonoBehaviour {
	
	public GameObject _FireAnimation;
	public void FireEnabled(bool enabled) {
        _FireAnimation.SetActive(enabled);
    }
}
}
