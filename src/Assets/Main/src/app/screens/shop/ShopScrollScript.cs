/*
 * Pages a scroll view by tweening MainScrollbar.value to one of ScreenSize evenly spaced stops
 * between 0 and 1. The arrow buttons call ScrollNextPage and ScrollPrewPage, ScrollToPage jumps to
 * an index, and Update snaps to the nearest stop once a drag is released and the content settles.
 * All paths share _currentPage, which also drives arrow visibility, and _mTweenSequence, whose
 * presence blocks snapping until the next press clears it.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.shop {
   public class ShopScrollScript : MonoBehaviour {

      public Scrollbar MainScrollbar;
      public int ScreenSize = 9;
      private const int SnapValue = 2;
      private float _screenSteps;

      private float[] _screenScrollValue;

      public GameObject SelectorContent;
      private bool _mIsMouseDown;
      /// <summary>
      /// Content position from the last frame without a press, used to tell whether the content is
      /// still moving.
      /// </summary>
      private Vector3 _mPrevPosition;
      private Sequence _mTweenSequence;

      private int _currentPage;
      public Button NextButton;
      public Button PrewButton;

      private void Awake() {
         NextButton.onClick.AddListener(NextButtonClick);
         PrewButton.onClick.AddListener(PrewButtonClick);
         _mPrevPosition = SelectorContent.transform.localPosition;

         // ScreenSize must be at least 2, because at 1 the step divides by zero. With 9, the step
         // is 1/8 = 0.125 and the stops are 0, 0.125, …, 1.
         _screenSteps = 1f / (ScreenSize - 1);
         _screenScrollValue = new float[ScreenSize];
         for (int i = 0; i < _screenScrollValue.Length; i++) {
            _screenScrollValue[i] = i * _screenSteps;
         }
         _currentPage = 0;
      }

      private void PrewButtonClick() {
         SoundManager.PlaySFX (SoundModel.Instance.ButtonClick);
         ScrollPrewPage();
      }

      private void NextButtonClick() {
         SoundManager.PlaySFX (SoundModel.Instance.ButtonClick);
         ScrollNextPage();
      }

      private void Start() {

      }

      private void Update() {
         UpdateButtons();
         if (Input.GetMouseButtonDown(0)) {
            _mIsMouseDown = true;
            // A press kills the running tween so it stops writing the scrollbar during the drag.
            // Nulling the field lets ScreenSnap act after release.
            if (_mTweenSequence != null) {
               _mTweenSequence.Kill(false);
               _mTweenSequence = null;
            }
         }
         if (Input.GetMouseButtonUp(0)) {
            _mIsMouseDown = false;
         }

         if (_mIsMouseDown) {
            return;
         }

         bool wasScreenScroll = false;

         // More than 20 units of movement since the previous checked frame means the content is
         // still gliding, and snapping waits for it to settle. The first frame after a release
         // compares against the position from before the press.
         if ((_mPrevPosition - SelectorContent.transform.localPosition).magnitude > 20) {
            wasScreenScroll = true;
         }

         _mPrevPosition = SelectorContent.transform.localPosition;

         if (wasScreenScroll) {
            return;
         }

         ScreenSnap();
      }

      /// <summary>
      /// The previous arrow shows after page 0, the next arrow before the last page.
      /// </summary>
      private void UpdateButtons() {
         if (_currentPage == 0) {
            PrewButton.gameObject.SetActive (false);
            NextButton.gameObject.SetActive (true);
         }
         if (_currentPage > 0) {
            PrewButton.gameObject.SetActive (true);
            NextButton.gameObject.SetActive (_currentPage < _screenScrollValue.Length - 1);
         }
      }

      public void ScrollToPage(int page) {
         _currentPage = page;
         // Clamps to the stop range, so with ScreenSize 9 a page of 12 becomes 8 and -3 becomes 0.
         if (_currentPage >= _screenScrollValue.Length - 1) {
            _currentPage = _screenScrollValue.Length - 1;
         }
         if (_currentPage <= 0) {
            _currentPage = 0;
         }
         _mTweenSequence = DOTween.Sequence();
         _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, (x) => MainScrollbar.value = x, _screenScrollValue[_currentPage], 0.3f).SetEase(Ease.Linear));
      }

      public void ScrollNextPage() {
         _currentPage++;
         if (_currentPage >= _screenScrollValue.Length - 1) {
            _currentPage = _screenScrollValue.Length - 1;
         }
         _mTweenSequence = DOTween.Sequence();
         _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, (x) => MainScrollbar.value = x, _screenScrollValue[_currentPage], 0.3f).SetEase(Ease.Linear));
      }

      public void ScrollPrewPage() {
         _currentPage--;
         if (_currentPage <= 0) {
            _currentPage = 0;
         }
         _mTweenSequence = DOTween.Sequence();
         _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, (x) => MainScrollbar.value = x, _screenScrollValue[_currentPage], 0.3f).SetEase(Ease.Linear));
      }


      /// <summary>
      /// The field stays set after a tween finishes, so after one snap or button scroll no further
      /// snap happens until a new press nulls it.
      /// </summary>
      public void ScreenSnap() {
         if (_mTweenSequence != null) {
            return;
         }

         // Each stop covers half a step on either side. With step 0.125, a value of 0.3 falls in
         // 0.1875 to 0.3125 and snaps to stop 2. On an exact boundary both neighbours match, and
         // the later index wins because the loop never breaks.
         for (int i = 0; i < _screenScrollValue.Length; i++) {
            if (MainScrollbar.value <= _screenScrollValue[i] + _screenSteps/2 && MainScrollbar.value >= _screenScrollValue[i] - _screenSteps/2) {
               _mTweenSequence = DOTween.Sequence();
               _mTweenSequence.Append(DOTween.To(() => MainScrollbar.value, (x) => MainScrollbar.value = x, _screenScrollValue[i], 0.3f).SetEase(Ease.Linear));
               _currentPage = i;
            }
         }
      }
   }
}
