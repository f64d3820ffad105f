/*
 * Moves one overlay image from reel item to reel item, spinning and pulsing it on the way, and
 * turns the item it lands on into a Joker. SetPosition places the image and forgets any earlier
 * target. MoveToItem puts the previously visited item back to the symbol it had, remembers the new
 * item and its symbol, and tweens toward it. MoveComplete runs when the move tween ends: it sets
 * that item to Joker and hides the image, so only the latest target shows a Joker while the
 * overlay travels.
 */
using System;
using UnityEngine;
using DG.Tweening;
using Assets.Main.src.app.model;

namespace Assets.Main.src.game.engines.jokerStrong
{
    public class JokerStrongFGAnimScript : MonoBehaviour {

        public GameObject Image;
        /// <summary>
        /// The item last moved to and the symbol it showed before it became a Joker. The next
        /// MoveToItem restores that item from these two fields.
        /// </summary>
        JokerStrongValecItemScript prewItem = null;
        int prewType = JokerStrongSymbols.Joker;

        // Use this for initialization
        void Start()
        {

        }


        /// <summary>
        /// Clears the remembered target so the next MoveToItem has nothing to restore, then places
        /// the image without a tween.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            prewItem = null;
            prewType = JokerStrongSymbols.Joker;
            Image.transform.position = position;
        }

        public void MoveToItem(JokerStrongValecItemScript item)
        {
            if (prewItem != null)
            {
                prewItem.SetType(prewType);
            }
            prewItem = item;
            // Read before MoveComplete sets Joker, so this holds the item's real symbol and not
            // Joker.
            prewType = item._type;
            Image.SetActive(true);
            Vector3 direction = item.transform.position - Image.transform.position;
            // A horizontal gap under 0.2 units counts as a vertical move and gives a full turn
            // about X. Any larger gap gives a full turn about Y. For example, direction (0.1, 1.5)
            // turns −360 about X.
            if (Math.Abs(direction.x) < 0.2f)
            {
                if (direction.y > 0)
                {
                    Image.transform.rotation = Quaternion.identity;
                    Image.transform.DORotate(new Vector3(-360f, 0f, 0f), 0.5f, RotateMode.LocalAxisAdd);
                }
                else
                {
                    Image.transform.rotation = Quaternion.identity;
                    Image.transform.DORotate(new Vector3(360f, 0f, 0), 0.5f, RotateMode.LocalAxisAdd);
                }
            }
            else
            {
                if (direction.x > 0)
                {
                    Image.transform.rotation = Quaternion.identity;
                    Image.transform.DORotate(new Vector3(0f, -360f, 0f), 0.5f, RotateMode.LocalAxisAdd);
                }
                else
                {
                    Image.transform.rotation = Quaternion.identity;
                    Image.transform.DORotate(new Vector3(0f, 360f, 0), 0.5f, RotateMode.LocalAxisAdd);
                }
            }
            // Grows to 1.2 in 0.25 s and shrinks back in another 0.25 s. This matches the 0.5 s
            // move and rotation.
            Image.transform.DOScale(1.2f, 0.25f).SetLoops(2, LoopType.Yoyo);
            Image.transform.DOMove(item.transform.position, 0.5f).OnComplete(() => { MoveComplete(item) ; });
        }

        void MoveComplete(JokerStrongValecItemScript item)
        {
            item.SetType(JokerStrongSymbols.Joker);
            Image.SetActive(false);
        }

    

        // Update is called once per frame
        void Update()
        {

        }
    }

}
