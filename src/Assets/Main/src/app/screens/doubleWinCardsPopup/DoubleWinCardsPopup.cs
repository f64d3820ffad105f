/*
 * Runs the red-or-black double-up round that follows a win. Init takes the current win (_vyhra)
 * from the level's ILevelEngine, builds a five-rung payout ladder and hides the cards, and FadeIn
 * slides the panel in and deals the first face-down card. Each Red or Black click draws a card,
 * which BrainScript may force, and flips it with a DOTween sequence, while SpocitajVyhru moves
 * _vyhra up one rung or to zero. When the flip ends, PridajKartu deals the next card, plays the
 * full-ladder animation after the fifth correct guess, or finishes after a miss. Collect writes
 * _vyhra back to the level engine, and FadeOut2 closes the popup and calls DoubleUpComplete.
 */
using UnityEngine;
using Assets.Main.src.app.components;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Main.src.app.screen.levelScreen;
using Assets.Main.src.game;
using System.Collections.Generic;
using Assets.Main.src.app.model;

namespace Assets.Main.src.app.screens.doubleWinCardsPopup
{
    public class DoubleWinCardsPopup : ScreenView
    {
        public GameObject Panel;

        public Button RedButton;
        public Button BlackButton;
        public Button CollectButton;

        public Text CreditText;
        public Text WinCreditText;

        /// <summary>
        /// Payout rungs, index 0 to 4 for the first to fifth correct guess, so at least five
        /// entries are needed.
        /// </summary>
        public List<GambleItemScript> WinItemList = new List<GambleItemScript>();
        /// <summary>
        /// Card slots, index 0 to 4 for the card of each guess. At least five entries are needed,
        /// since PridajKartu deals up to CardsList[4].
        /// </summary>
        public List<CardItemScript> CardsList = new List<CardItemScript>();

        /// <summary>
        /// Number of the guess in progress, starting at 1. Before a click the face-down card is
        /// CardsList[_pokusNumber - 1]; VylosujKartu increments this first, so afterwards the same
        /// card is CardsList[_pokusNumber - 2].
        /// </summary>
        int _pokusNumber = 1;
        /// <summary>
        /// The stake in play. Each correct guess replaces it with the next rung, a miss sets it to
        /// 0, and Collect hands it back to the level.
        /// </summary>
        int _vyhra = 0;
        /// <summary>
        /// True from a Red or Black click until the next card has finished dealing or the round
        /// finishes, and while true it blocks further guesses and collecting.
        /// </summary>
        bool _isTweening = false;

        public GameObject SipkaLeft;
        public GameObject SipkaRight;

        /// <summary>
        /// Set when the last guess missed. It disables the buttons, stops further cards and makes
        /// PridajKartu finish the round.
        /// </summary>
        bool _isWrongTyp = false;

        /// <summary>
        /// Payout ladder that RedrawWinItems builds from the starting stake, one value per rung of
        /// WinItemList.
        /// </summary>
        int _doubleCoins1 = 0;
        int _doubleCoins2 = 0;
        int _doubleCoins3 = 0;
        int _doubleCoins4 = 0;
        int _doubleCoins5 = 0;

        public GameObject _DoPlnaAnimacia;
        public ParticleSystem _ParticleDoPlna;

        const bool WIN_OVERRIDE = false;

        public StarAnimationImage _StarAnimation;

        /// <summary>
        /// Outcome for the current draw, chosen in VylosujKartu from BrainScript's answer; at most
        /// one of the two is true.
        /// </summary>
        bool _alwaysWin;
        bool _alwaysLoose;

        protected override void Awake()
        {
            base.Awake();

            CollectButton.onClick.AddListener(CollectButtonClick);

            RedButton.onClick.AddListener(RedButtonClick);
            BlackButton.onClick.AddListener(BlackButtonClick);
        }

        protected override void Start()
        {
            base.Start();

            SkovajKarty();

        }

        /// <summary>
        /// Deactivates every card and sets it back to the back sprite, so a new round starts with
        /// no dealt cards.
        /// </summary>
        void SkovajKarty() {
            // Sekvencia schovaj karty
            foreach (CardItemScript cardItemScript in CardsList)
            {
                cardItemScript.gameObject.SetActive(false);
                cardItemScript.SetItemType(CardItemScript.BACK);
            }
        }

        void BlackButtonClick() {
            // There is nothing to double when the stake is 0.
            if (_vyhra <= 0) {
                return;
            }

            if (_isTweening)
            {
                return;
            }
            // Set before the draw so a second click during the flip is ignored;
            // PridajKartuComplete or Finish clears it.
            _isTweening = true;

            // The draw must come first because it stores the drawn card code at once.
            // SpocitajVyhru then reads that code while the flip animation is still running.
            VylosujKartu(CardItemScript.BLACK1);
            SpocitajVyhru(CardItemScript.BLACK1);
        }

        void RedButtonClick() {
            if (_vyhra <= 0)
            {
                return;
            }

            if (_isTweening)
            {
                return;
            }
            _isTweening = true;

            VylosujKartu(CardItemScript.RED1);
            SpocitajVyhru(CardItemScript.RED1);
        }

        /// <summary>
        /// losovanaKarta is the colour the player picked (BLACK1 or RED1 from the buttons). It is
        /// compared by colour with the card just drawn into CardsList[_pokusNumber - 1 - 1], so
        /// RED2 drawn against a Red pick counts as a hit.
        /// </summary>
        void SpocitajVyhru(int losovanaKarta)
        {
            // Vyhra
            if (losovanaKarta == CardItemScript.BLACK1 || losovanaKarta == CardItemScript.BLACK2)
            {
                if (CardsList[_pokusNumber -2]._cardType == CardItemScript.BLACK1 || CardsList[_pokusNumber - 2]._cardType == CardItemScript.BLACK2)
                {
                    TrafilSomSpravne();
                }
                else
                {
                    TrafilSomNespravne();
                }
            }
            else if(losovanaKarta == CardItemScript.RED1 || losovanaKarta == CardItemScript.RED2)
            {
                if (CardsList[_pokusNumber - 2]._cardType == CardItemScript.RED1 || CardsList[_pokusNumber - 2]._cardType == CardItemScript.RED2)
                {
                    TrafilSomSpravne();
                }
                else
                {
                    TrafilSomNespravne();
                }
            }

            // Called after _pokusNumber has moved on, so the arrows go to the rung the next guess
            // would pay. RedrawSipky leaves them in place after a miss or the fifth guess.
            RedrawSipky();
        }

        void TrafilSomSpravne() {
            // Refreshni vyhru
            _isWrongTyp = false;

            // _pokusNumber has already been incremented, so case 2 is the first guess. For
            // example, with a starting stake of 50 and a right first guess, _vyhra becomes
            // _doubleCoins1 = 100 and WinItemList[0] lights.
            switch (_pokusNumber)
            {
                case 2:
                    // Must run before _vyhra is overwritten, because it subtracts the old stake.
                    // For example, going from 100 to 200 adds 100 to the running total.
                    ZalogujStatistikuDouble(_doubleCoins1);
                    _vyhra = _doubleCoins1;
                    WinItemList[0].SetIsActive(true);
                    break;

                case 3:
                    ZalogujStatistikuDouble(_doubleCoins2);
                    _vyhra = _doubleCoins2;
                    WinItemList[1].SetIsActive(true);
                    break;

                case 4:
                    ZalogujStatistikuDouble(_doubleCoins3);
                    _vyhra = _doubleCoins3;
                    WinItemList[2].SetIsActive(true);
                    break;

                case 5:
                    ZalogujStatistikuDouble(_doubleCoins4);
                    _vyhra = _doubleCoins4;
                    WinItemList[3].SetIsActive(true);
                    break;

                case 6:
                    ZalogujStatistikuDouble(_doubleCoins5);
                    _vyhra = _doubleCoins5;
                    WinItemList[4].SetIsActive(true);
                    break;
            }
        }

        void ZalogujStatistikuDouble(int newWin)
        {
            // Keeps a running total of what doubling added (the new win less the stake), and a loss
            // takes away the whole stake it had reached.
            StatsScript.Instance.DoubleUpBallanceChange = (StatsScript.Instance.DoubleUpBallanceChange + newWin - _vyhra);
        }

        void TrafilSomNespravne() {
            _isWrongTyp = true;

            // The loss is the whole current stake, taken off before the stake is zeroed.
            StatsScript.Instance.DoubleUpBallanceChange = (StatsScript.Instance.DoubleUpBallanceChange - _vyhra);

            // ukaz zla vyhra
            _vyhra = 0;
            // Every rung is unlit again, including those reached earlier in the round.
            foreach (GambleItemScript gambleItemScript in WinItemList)
            {
                gambleItemScript.SetIsActive(false);
            }
        }

        /// <summary>
        /// Draws the card for this guess and starts the flip. buttonCardType is only used to pick
        /// the colour when BrainScript forces the outcome.
        /// </summary>
        void VylosujKartu(int buttonCardType)
        {
            SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardFlip, false, 0, float.MaxValue, float.MaxValue);

            _pokusNumber++;

            // Random.Range with int bounds excludes the upper bound, so GetRandomCard gives 1 to
            // 4: two red and two black codes, with even odds for each colour.
            int randomCard = GetRandomCard();

            int nextWinValue = _vyhra;
            nextWinValue *= 2;

            // BrainScript is given what a correct guess would pay (twice the stake) and the
            // already incremented guess number, and it may force a win or a loss.
            int riskChanceToWin = BrainScript.Instance.GetRiskChanceToWin(nextWinValue, _pokusNumber);

            if (riskChanceToWin == BrainScript.RISK_ALWAS_WIN)
            {
                _alwaysWin = true;
                _alwaysLoose = false;
            }
            else if (riskChanceToWin == BrainScript.RISK_ALWAS_LOSE)
            {
                _alwaysWin = false;
                _alwaysLoose = true;
            }
            else {
                _alwaysWin = false;
                _alwaysLoose = false;
            }

            // A forced win picks one of the two codes of the chosen colour, for example RED1 or
            // RED2 when Red was pressed. A forced loss picks from the other colour.
            if (_alwaysWin)
            {
                if (buttonCardType == CardItemScript.RED1)
                {
                    randomCard = Random.Range(CardItemScript.RED1, CardItemScript.RED2 +1);
                }
                else
                {
                    randomCard = Random.Range(CardItemScript.BLACK1, CardItemScript.BLACK2 + 1);
                }
            }

            if (_alwaysLoose)
            {
                if (buttonCardType == CardItemScript.RED1)
                {
                    randomCard = Random.Range(CardItemScript.BLACK1, CardItemScript.BLACK2 + 1);
                }
                else
                {
                    randomCard = Random.Range(CardItemScript.RED1, CardItemScript.RED2 + 1);
                }
            }

            // The code is stored now for SpocitajVyhru, while the sprite only changes at the
            // midpoint of the flip.
            CardsList[_pokusNumber - 2]._cardType = randomCard;
            // Stops the blinking that PridajKartuComplete started on this card.
            CardsList[_pokusNumber - 2].ClearBlinking();

          

            Sequence mySequence = DOTween.Sequence();
            // At 90 degrees on Y the card is edge-on, which hides the sprite swap; it then turns
            // back to 0 showing the face. Each half takes 0.3 seconds.
            mySequence.Append(CardsList[_pokusNumber - 2].transform.DOLocalRotate(new Vector3(0f, 90f, 0f), 0.3f));

            mySequence.AppendCallback(() => LosujSequenceOtocPolovica(randomCard));

            mySequence.Append(CardsList[_pokusNumber - 2].transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.3f));
            mySequence.AppendCallback(LosujSequenceComplete);

        }


        void LosujSequenceOtocPolovica(int randomCard) {
            CardsList[_pokusNumber - 2].SetItemType(randomCard);
        }

        /// <summary>
        /// Runs once the flip has finished. It plays the win or lose sound according to
        /// _isWrongTyp, refreshes texts and buttons, then moves the round on.
        /// </summary>
        void LosujSequenceComplete() {

            if (!_isWrongTyp)
            {
                SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardWin, false, 0, float.MaxValue, float.MaxValue);
            }
            else {
                SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardLoose, false, 0, float.MaxValue, float.MaxValue);
            }

            RedrawText();

            PridajKartu();
        }

        /// <summary>
        /// Chooses one of three outcomes. While fewer than five guesses are done and none missed,
        /// it deals a new card at CardsList[_pokusNumber - 1]. After the fifth correct guess
        /// (_pokusNumber 6) it plays the full-ladder animation. After a miss it ends the round at
        /// once.
        /// </summary>
        void PridajKartu() {

            // Stays true through the deal animation; in the animation and finish branches, Finish
            // clears it.
            _isTweening = true;
            if (_pokusNumber < 6 && _isWrongTyp == false)
            {
                SoundManager.PlaySFX(SoundModel.Instance.DoubleUpCardAdd, false, 0, float.MaxValue, float.MaxValue);

                CardsList[_pokusNumber - 1].gameObject.SetActive(true);

                Sequence mySequence2 = DOTween.Sequence();
                // From() makes both tweens start at local (160, 400), turned -180 degrees on Z,
                // and end at the card's current position and rotation.
                mySequence2.Insert(0, CardsList[_pokusNumber - 1].transform.DOLocalMove(new Vector3(160, 400, 0), 0.3f).From());
                mySequence2.Insert(0, CardsList[_pokusNumber - 1].transform.DOLocalRotate(new Vector3(0f, 0f, -180f), 0.3f).From());

                mySequence2.AppendCallback(PridajKartuComplete);
            }
            else if (_pokusNumber >= 6 &&  _isWrongTyp == false) {
                VybuchaneNaMax();
            }
            else {
                Finish();
            }
        }

        /// <summary>
        /// Shared end of the round. Collect passes _vyhra (0 after a miss) to the level engine
        /// right away, while the slide-out started by FadeOut2 calls Exit later.
        /// </summary>
        void Finish() {
            _isTweening = false;
            FadeOut2();
            Collect();
        }

        void VybuchaneNaMax()
        {
            _DoPlnaAnimacia.SetActive(true);
            _ParticleDoPlna.Clear();
            _ParticleDoPlna.Play();

            SoundManager.PlaySFX(SoundModel.Instance.SizzlingAnimSedma5, false, 0, float.MaxValue, float.MaxValue);

            Sequence mySequence12 = DOTween.Sequence();
            // Finish runs 6 seconds after the animation starts, so the round ends without a
            // Collect click, which CollectButtonClick refuses once _pokusNumber reaches 6.
            mySequence12.InsertCallback(6, Finish);
        }

        void PridajKartuComplete()
        {
            // The dealt card blinks until it is drawn on, which marks the card for the next guess.
            CardsList[_pokusNumber - 1]._isBlinking = true;

            // Red, Black and Collect clicks are accepted again only from this point.
            _isTweening = false;
        }

        void RedrawText() {
            // Amounts are shown with group separators and no decimals, for example 12500 as
            // $12,500 under a culture that uses commas.
            CreditText.text = "$" + string.Format("{0:#,##0}", GameModel.Instance._GameState.SoftCurrency);
            WinCreditText.text = "$" + string.Format("{0:#,##0}", _vyhra );

            if (_isWrongTyp)
            {
                RedButton.interactable = false;
                BlackButton.interactable = false;
            }
            else
            {
                RedButton.interactable = true;
                BlackButton.interactable = true;

                // After the fifth guess (_pokusNumber 6) no rung is left, so guessing stays off
                // even after a win.
                if (_pokusNumber > 5)
                {
                    RedButton.interactable = false;
                    BlackButton.interactable = false;
                }
            }
        }

        // COLLECT SEKVENCIE
        public void CollectButtonClick()
        {
            // Collecting is refused while a card is flipping or dealing, after a miss, and after
            // the fifth correct guess, where VybuchaneNaMax finishes the round itself.
            if (_isTweening || _isWrongTyp || _pokusNumber >= 6)
            {
                return;
            }

            FadeOut2();
            Collect();
        }

        public void FadeOut2() {
            Sequence mySequence1 = DOTween.Sequence();
            // Inserted at 1 second, so the panel waits one second, then slides to world Y 800 over
            // 0.8 seconds before Exit runs.
            mySequence1.Insert(1, Panel.transform.DOMoveY(800, 0.8f).SetEase(Ease.Linear));
            mySequence1.AppendCallback(Exit);
        }

        void Collect() {
            // The arrow tweens are registered with SetTarget on the arrow objects, so killing by
            // those objects stops both the slide and the endless bobbing.
            DOTween.Kill(SipkaLeft);
            DOTween.Kill(SipkaRight);
            SipkaLeft.gameObject.SetActive(false);
            SipkaRight.gameObject.SetActive(false);

            RedButton.interactable = false;
            BlackButton.interactable = false;
            CollectButton.interactable = false;

           // The level engine's _vyhra is replaced by the result of the round: the doubled stake
           // on a collect, the top rung after five wins, or 0 after a miss.
           LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._vyhra = _vyhra;
        }

        void Exit() {
            // Closes the popup before telling the level engine that the double-up is over.
            ScreenHolder.Instance.CloseLastPopup();

            LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>().DoubleUpComplete();
        }


        int GetRandomCard() {
            return Random.Range(1, 5);
        }


        // Sekvencie pre open a close popup
        public override void FadeIn()
        {
            // The panel starts 800 units up and slides down in 0.4 seconds. The first card and the
            // buttons wait for FadeInComplete.
            Panel.transform.localPosition = new Vector3(0, 800, 0);
            Panel.transform.DOMoveY(0, 0.4f).SetEase(Ease.Linear).OnComplete(FadeInComplete);
        }

        void FadeInComplete()
        {
            // With _pokusNumber still 1 and no miss, this deals CardsList[0] and keeps clicks
            // blocked until the deal ends.
            PridajKartu();
            RedButton.interactable = true;
            BlackButton.interactable = true;
            CollectButton.interactable = true;

            SipkaLeft.SetActive(true);
            SipkaRight.SetActive(true);
            RedrawSipky();

        }


        /// <summary>
        /// Each rung doubles the one before, and the fifth is then raised by 30 percent and rounded
        /// to a scale that depends on its size. For example, a stake of 30 gives 60, 120, 240, 480
        /// and 960; 960 falls to the last branch, round(960 × 1.3 / 100) = 12, so the top rung pays
        /// 1,200.
        /// </summary>
        void RedrawWinItems()
        {
            _doubleCoins1 = 0;
            _doubleCoins2 = 0;
            _doubleCoins3 = 0;
            _doubleCoins4 = 0;
            _doubleCoins5 = 0;

            _doubleCoins1 = _vyhra;
           
            _doubleCoins1 *= 2;
            _doubleCoins2 = _doubleCoins1;
            _doubleCoins2 *= 2;
            _doubleCoins3 = _doubleCoins2;
            _doubleCoins3 *= 2;
            _doubleCoins4 = _doubleCoins3;
            _doubleCoins4 *= 2;
            _doubleCoins5 = _doubleCoins4;
            _doubleCoins5 *= 2;

            // Below 100 it rounds to tens (64 becomes round(8.32) × 10 = 80). Above 100000 it
            // rounds to hundred-thousands, above 10000 to ten-thousands, above 1000 to thousands,
            // and otherwise to hundreds.
            if (_doubleCoins5 < 100)
            {
                _doubleCoins5 = (int)(System.Math.Round(_doubleCoins5 * 1.3f / 10f, 0)) * 10;
            }
            else if (_doubleCoins5 > 100000)
            {
                _doubleCoins5 = (int)(System.Math.Round(_doubleCoins5 * 1.3f / 100000f, 0)) * 100000;
            }
            else if (_doubleCoins5 > 10000)
            {
                _doubleCoins5 = (int)(System.Math.Round(_doubleCoins5 * 1.3f / 10000f, 0)) * 10000;
            }
            else if (_doubleCoins5 > 1000)
            {
                _doubleCoins5 = (int)(System.Math.Round(_doubleCoins5 * 1.3f / 1000f, 0)) * 1000;
            }
            else {
                _doubleCoins5 = (int)(System.Math.Round(_doubleCoins5 * 1.3f / 100f, 0)) * 100;
            }

            // All rungs start unlit, and TrafilSomSpravne lights them one by one.
            WinItemList[0].SetIsActive(false);
            WinItemList[0].CoinsText.text = "$" + string.Format("{0:#,##0}", _doubleCoins1);

            WinItemList[1].SetIsActive(false);
            WinItemList[1].CoinsText.text = "$" + string.Format("{0:#,##0}", _doubleCoins2);

            WinItemList[2].SetIsActive(false);
            WinItemList[2].CoinsText.text = "$" + string.Format("{0:#,##0}", _doubleCoins3);

            WinItemList[3].SetIsActive(false);
            WinItemList[3].CoinsText.text = "$" + string.Format("{0:#,##0}", _doubleCoins4);

            WinItemList[4].SetIsActive(false);
            WinItemList[4].CoinsText.text = "$" + string.Format("{0:#,##0}", _doubleCoins5);
        }

        // sipky
        void RedrawSipky()
        {
            // Runs only while a rung is left to aim at, which keeps WinItemList[_pokusNumber - 1]
            // within index 0 to 4. The old tweens are killed first so two moves never act on the
            // arrows at once.
            if (_pokusNumber <= 5 && !_isWrongTyp)
            {
                DOTween.Kill(SipkaLeft);
                DOTween.Kill(SipkaRight);

                SipkaLeft.transform.DOMove(WinItemList[_pokusNumber - 1].SipkaLeft.transform.position, 0.4f).SetTarget(SipkaLeft);
                // Both arrows take the same 0.4 seconds, so the right arrow's completion alone
                // starts the bobbing.
                SipkaRight.transform.DOMove(WinItemList[_pokusNumber - 1].SipkaRight.transform.position, 0.4f).SetTarget(SipkaRight).OnComplete(RedrawSipky2);
            }
        }

        /// <summary>
        /// Snaps both arrows onto the rung markers, then bobs the left arrow 10 units right and the
        /// right arrow 10 units left, back and forth without end. The check is repeated because a
        /// guess may have ended the round during the 0.4-second move.
        /// </summary>
        void RedrawSipky2() {
            DOTween.Kill(SipkaLeft);
            DOTween.Kill(SipkaRight);

            if (_pokusNumber <= 5 && !_isWrongTyp)
            {
                SipkaLeft.transform.position = WinItemList[_pokusNumber - 1].SipkaLeft.transform.position;
                SipkaLeft.transform.DOMove(WinItemList[_pokusNumber - 1].SipkaLeft.transform.position + new Vector3(10f, 0f, 0f), 0.4f).SetLoops(int.MaxValue, LoopType.Yoyo).SetTarget(SipkaLeft).SetEase(Ease.Linear);

                SipkaRight.transform.position = WinItemList[_pokusNumber - 1].SipkaRight.transform.position;
                SipkaRight.transform.DOMove(WinItemList[_pokusNumber - 1].SipkaRight.transform.position + new Vector3(-10f, 0f, 0f), 0.4f).SetLoops(int.MaxValue, LoopType.Yoyo).SetTarget(SipkaRight).SetEase(Ease.Linear);
            }
        }
      

        /// <summary>
        /// Resets the round for each opening. The stake is read from the level engine before
        /// RedrawWinItems builds the ladder from it. The arrows are parked hidden on the first
        /// rung, and all buttons stay off until FadeInComplete.
        /// </summary>
        public override void Init(params object[] initParams)
        {
            BrainScript.Instance.DecideIfRiskBrainActive();

            _alwaysWin = false;
            _alwaysLoose = false;

            _pokusNumber = 1;
            _isWrongTyp = false;
            _vyhra = LevelScreenView.Instance._currentLevel.GetComponent<ILevelEngine>()._vyhra;
            SipkaLeft.SetActive(false);
            SipkaLeft.transform.position = WinItemList[0].SipkaLeft.transform.position;
            SipkaRight.SetActive(false);
            SipkaRight.transform.position = WinItemList[0].SipkaRight.transform.position;

            RedButton.interactable = false;
            BlackButton.interactable = false;
            CollectButton.interactable = false;

            RedrawWinItems();
            RedrawText();
            SkovajKarty();

            _DoPlnaAnimacia.SetActive(false);
            base.Init();
        }
    }
}
