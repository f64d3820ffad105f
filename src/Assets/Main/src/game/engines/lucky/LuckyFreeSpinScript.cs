/*
 * Shows a free-spin counter: SetSpins animates the number through the TextHelper on Text, Show
 * slides the object in, and Hide deactivates it.
 */
using UnityEngine;
using Assets.External_Assets.Utils;
using DG.Tweening;

namespace Assets.Main.src.game.engines.lucky {
public class LuckyFreeSpinScript : UnityEngine.MonoBehaviour {

    public UnityEngine.UI.Text Text;

    void Start() {

    }


    void Update() {
    }

    public void SetSpins(int spins) {



        Text.GetComponent<TextHelper>().SetNumberWithAnimation(spins, 0.4f);
    }

    public void Show() {
        gameObject.SetActive(true);
        // From() makes world Y -800 the start point, so the object tweens from there back to its
        // current position over 0.5 s.
        gameObject.transform.DOMoveY(-800, .5f, false).From();
    }

    public void Hide() {
        gameObject.SetActive(false);
    }
}
}
