/*
 * Tile showing one of four game types, with a light that flashes in the type's colour. SetGameType
 * picks the text and background sprites and stores a tint, and any value other than 2, 3 or 4 gets
 * the AG look. Animationa copies that tint, at full alpha, onto Light, and Update then fades the
 * light's alpha back toward zero every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.model;
using Assets.External_Assets.DORDELIX.core;
using Assets.Main.src.app.screens.actionGames;


namespace Assets.Main.src.app.screens.actionGames {
    public class ActionGameItem : MonoBehaviour {
        public const int GAME_TYPE_AG = 1;
        public const int GAME_TYPE_SG = 2;
        public const int GAME_TYPE_HG = 3;
        public const int GAME_TYPE_MG = 4;

        public GameObject Background;
        public GameObject ImgText;


        public Sprite AgSprite;
        public Sprite AgSpriteBg;
        public Sprite SgSprite;
        public Sprite SgSpriteBg;
        public Sprite HgSprite;
        public Sprite HgSpriteBg;
        public Sprite MgSprite;
        public Sprite MgSpriteBg;

        public Image Light;
        private Color m_Color;

        /// <summary>
        /// Checks run from MG down to SG; everything else, including 0, negatives and GAME_TYPE_AG,
        /// falls into the last branch.
        /// </summary>
        public void SetGameType(int gameType) {

            if (gameType == GAME_TYPE_MG) {
                ImgText.GetComponent<Image>().sprite = MgSprite;
                Background.GetComponent<Image>().sprite = MgSpriteBg;
                m_Color = new Color(0.15f, 1f, 0.4f, 1);
            } else if (gameType == GAME_TYPE_HG) {
                ImgText.GetComponent<Image>().sprite = HgSprite;
                Background.GetComponent<Image>().sprite = HgSpriteBg;
                m_Color = new Color(0.4f, 1f, 0.95f, 1);
            } else if (gameType == GAME_TYPE_SG) {
                ImgText.GetComponent<Image>().sprite = SgSprite;
                Background.GetComponent<Image>().sprite = SgSpriteBg;
                // Color32 channels of 255 convert to 1f, so this tint is (1, 1, 0, 1).
                m_Color = new Color32(255, 255, 0, 255);
            } else {
                ImgText.GetComponent<Image>().sprite = AgSprite;
                Background.GetComponent<Image>().sprite = AgSpriteBg;
                m_Color = new Color32(255, 0, 0, 255);
            }
        }

        public void SetHightLight(bool isHightlighted) {
            // Highlighting only turns the background object on or off; the sprite chosen by
            // SetGameType stays.
            Background.SetActive(isHightlighted);
        }

        public void Animationa() {
            // Before SetGameType is called, m_Color is the default (0, 0, 0, 0), so the flash
            // would be transparent black.
            Light.color = m_Color;
        }
        private void Update() {
            Color col = Light.color;
            // Each frame the alpha keeps 6/7 of its value: 1 becomes about 0.857, then 0.735, and
            // about 0.01 after 30 frames, so the fade speed depends on frame rate.
            col.a += (0 - col.a) / 7f;
            Light.color = col;
        }
    }
}
