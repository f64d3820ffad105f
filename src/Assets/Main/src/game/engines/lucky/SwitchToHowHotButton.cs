/*
 * Switches a button between an animated fire look and a static one. Enabling turns on both
 * FireSpriteSheet components and the sprite sheet object, hides the static image, starts the
 * rotator's rotation and raises the wheel to local Y 30. Disabling reverses each of these steps
 * and sets the wheel to Y 23.
 */
using UnityEngine;

namespace Assets.Main.src.game.engines.lucky {
public class SwitchToHowHotButton : UnityEngine.MonoBehaviour {

    public FireSpriteSheet _FireLeft;
    public FireSpriteSheet _FireRight;
    public SpriteSheet _FireSheet;
    public UnityEngine.UI.Image _FireStatic;
    public ScaleComponent _Rotator;
    public GameObject _WheelPosition;

    public void FireEnabled(bool enabled) {
        if (enabled) {
            _FireLeft.enabled = true;
            _FireRight.enabled = true;
            _FireSheet.gameObject.SetActive(true);
            _FireStatic.enabled = false;
            _Rotator.animateRotation = true;
            _WheelPosition.transform.localPosition = new Vector3(0, 30, 0);
        } else {
            _FireLeft.enabled = false;
            _FireRight.enabled = false;
            _FireSheet.gameObject.SetActive(false);
            _FireStatic.enabled = true;
            _Rotator.animateRotation = false;
            _WheelPosition.transform.localPosition = new Vector3(0, 23, 0);
        }
    }
}
}
