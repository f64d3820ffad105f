/*
 * Plays a timed intro for this overlay. ShowAnimation resets the title and two scrolling strips,
 * then one sequence slows the strips, dims them, slides the title in, plays a sound, swells and
 * collapses the title, and deactivates the object at 7 s. Every tween carries one id, so OnEnable
 * and OnDisable resume and pause the whole show with the object's active state.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Main.src.game.engines.chipRunner
{
    public class ChipRunnerLineSelector : MonoBehaviour
    {
        public SpriteRenderer _Title;
        public InfiniteMove _InfiteMoveTitle;
        public SpriteRenderer _InfiniteMoveTop;

        public SpriteRenderer _InfiniteMoveBottom;

        private const string TweenId = "ChipRunnerLineSelector";

        private Sequence seq;

        public void ShowAnimation()
        {
            // Killing by id without completing drops a show still running, so a repeat call
            // restarts from the reset values below.
            DOTween.Kill(TweenId, false);
            gameObject.SetActive(true);

            _InfiteMoveTitle._OffsetX = -1.25f;
            _InfiteMoveTitle.transform.localScale = new Vector3(0.4985219f, 1, 1);

            _Title.color = new Color(1, 1, 1, 1);
            // Both strips start at brightness 2 and scroll in opposite directions at speed 3.
            _InfiniteMoveTop.GetComponent<InfiniteMove>()._Brightness =
                _InfiniteMoveBottom.GetComponent<InfiniteMove>()._Brightness = 2;
            _InfiniteMoveTop.GetComponent<InfiniteMove>()._OffsetXSpeed = 3;
            _InfiniteMoveBottom.GetComponent<InfiniteMove>()._OffsetXSpeed = -3;

            seq = DOTween.Sequence();
            seq.SetId(TweenId);

            // Over 5 s the strip speeds ease from ±3 to ±0.3 with OutExpo, so most of the slowdown
            // happens early.
            seq.Insert(0f,DOTween.To(() => _InfiniteMoveTop.GetComponent<InfiniteMove>()._OffsetXSpeed, (x) => _InfiniteMoveTop.GetComponent<InfiniteMove>()._OffsetXSpeed = x, 0.3f, 5f).SetEase(Ease.OutExpo));

            seq.Insert(0f,DOTween.To(() => _InfiniteMoveBottom.GetComponent<InfiniteMove>()._OffsetXSpeed, (x) => _InfiniteMoveBottom.GetComponent<InfiniteMove>()._OffsetXSpeed = x, -0.3f, 5f).SetEase(Ease.OutExpo));

            // The getter copies the bottom brightness onto the top before returning it, so both
            // strips fade together from 2 to 1 between 0.4 and 1.0 s.
            seq.Insert(0.4f, DOTween.To(() => _InfiniteMoveTop.GetComponent<InfiniteMove>()._Brightness = _InfiniteMoveBottom.GetComponent<InfiniteMove>()._Brightness, (x) => _InfiniteMoveTop.GetComponent<InfiniteMove>()._Brightness = _InfiniteMoveBottom.GetComponent<InfiniteMove>()._Brightness = x, 1f, 0.6f));


            // The title offset moves from -1.25 to -0.11 between 2 and 3.5 s; OutBack overshoots
            // before settling.
            seq.Insert(2, DOTween.To(() => _InfiteMoveTitle._OffsetX, (x) => _InfiteMoveTitle._OffsetX = x, -0.11f, 1.5f).SetEase(Ease.OutBack));
            seq.InsertCallback(2.5f, () =>
            {
                SoundManager.PlaySFX(Assets.Main.src.app.model.SoundModel.Instance.ChipRunnerClip);
            });
            // The title swells from 3.5 to 5 s and then collapses to zero by 5.4 s, before the
            // fades that start at 6 s.
            seq.Insert(3.5f, _InfiteMoveTitle.transform.DOScaleX(0.54f, 1.5f));
            seq.Insert(3.5f, _InfiteMoveTitle.transform.DOScaleY(1.08f, 1.5f));
            
            seq.Insert(5f, _InfiteMoveTitle.transform.DOScaleX(0, 0.4f));
            seq.Insert(5f, _InfiteMoveTitle.transform.DOScaleY(0, 0.4f));
            // Finish deactivates the object, and OnDisable then pauses whatever tweens with this
            // id remain.
            seq.InsertCallback(7, Finish);

            // These fades carry the TweenId too, so Kill, Play and Pause by id stop and resume them
            // with the show.
            _InfiniteMoveTop.color = new Color(1, 1, 1, 1);
            _InfiniteMoveTop.DOColor(new Color(1, 1, 1, 0), 0.5f).SetDelay(6).SetId(TweenId);

            _InfiniteMoveBottom.color = new Color(1, 1, 1, 1);
            _InfiniteMoveBottom.DOColor(new Color(1, 1, 1, 0), 0.5f).SetDelay(6).SetId(TweenId);

            _Title.DOColor(new Color(1, 1, 1, 0), 1f).SetDelay(6).SetId(TweenId);
        }

        private void Update()
        {
         
        }

        private void Finish()
        {
            gameObject.SetActive(false);
        }

        void OnEnable()
        {
            DOTween.Play(TweenId);
        }

        void OnDisable()
        {
            DOTween.Pause(TweenId);
        }
    }
}
