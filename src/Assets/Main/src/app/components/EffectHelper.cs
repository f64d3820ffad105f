/*
 * Plays coin and particle effects for the UI. Awake stores the component in the static Instance,
 * and the other methods are reached through it. Both coin methods play the coin sound and spawn
 * coin objects under this transform. The older one animates eight coins, each on its own DOTween
 * sequence, and credits the currency partway through. The newer one credits at once and hands each
 * delayed coin to MoveFromCircle. The particle methods load a prefab through LoadResourcesCache
 * and only place, parent or tint it when loading yields an object.
 */
using System;
using Assets.External_Assets.Utils;
using Assets.External_Assets.Utils.pool.gameObject;
using Assets.External_Assets.Utils.time.timeoutManager;
using DG.Tweening;
using UnityEngine;
using Assets.Main.src.app.model;
using Assets.Main.src.app.utils.graphics;

namespace Assets.Main.src.app.components
{
    public class EffectHelper : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and overwritten by any later instance that wakes; it stays null until one
        /// has.
        /// </summary>
        public static EffectHelper Instance;

        private void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Eight coins burst from startPosition and fly to endPosition in turn, and each sequence
        /// calls template._destroy when it completes.
        /// </summary>
        public void ObsoloteAddSoftCurrencyAnimated(int currencyValue, Vector3 startPosition, Vector3 endPosition)
        {
            SoundManager.PlaySFX(SoundModel.Instance.CoinsPick, false, 0f, float.MaxValue, float.MaxValue, new Vector3(), null);
            for (int i = 1; i <= 8; i++)
            {
                PoolableItemGO template = ObjectFactoryGO._getNewObject("Prefabs/CoinPoolableOld");
                GameObject coinPoolableObj = template.gameObject;
                coinPoolableObj.SetActive(true);
                coinPoolableObj.transform.localPosition = startPosition;
                coinPoolableObj.transform.localScale = Vector3.zero;
                coinPoolableObj.transform.SetParent(transform);
                
                var startup = DOTween.Sequence();
                
                startup.Insert(0f, coinPoolableObj.GetComponent<SpriteRenderer>().DOFade(1f, 0.1f));
                startup.Insert(0f, coinPoolableObj.transform.DOScale(new Vector3(1f, 1f, 1f), 0.6f));
                // The jump target is offset from the start by a whole number in -50..49 on x and
                // -50..9 on y, with jump power 50 and one jump over 0.6 seconds.
                startup.Insert(0f, coinPoolableObj.transform.DOJump(new Vector3(coinPoolableObj.transform.localPosition.x + UnityEngine.Random.Range(-50, 50), coinPoolableObj.transform.localPosition.y + UnityEngine.Random.Range(-50, 10), 0), 50, 1, 0.6f));

                // Coin i flies from 0.6s for 0.4 + 0.1·i seconds, so it lands at 1.0 + 0.1·i; coin
                // 1 lands at 1.1s and coin 8 at 1.8s, which staggers the arrivals.
                startup.Insert(0.6f, coinPoolableObj.transform.DOMove(endPosition, 0.4f + (i * 0.1f)));

                // The fade-out starts exactly when that coin's flight ends, for example from 1.8s
                // to 1.9s for coin 8.
                startup.Insert(1f + (i*0.1f), coinPoolableObj.GetComponent<SpriteRenderer>().DOFade(0f, 0.1f));
                    
                // Only the eighth sequence credits the currency, so it is added once, at 1.2s,
                // while later coins are still flying.
                if(i == 8)
                    startup.InsertCallback(1.2f, () => { PaymentsScript.Instance.AddSoftCurrency(currencyValue, null); });
                    
                startup.OnComplete(template._destroy);
            }
        }

        /// <summary>
        /// The coin count follows the amount: 30000 or more gives 30, 3000 or more 17, 300 or more
        /// 12, 100 or more 7, and anything lower, including zero or negative, gives 3. For example,
        /// 5000 yields 17 coins.
        /// </summary>
        public void AddSoftCurrencyAnimated(int currencyValue, Vector3 startPosition, Vector3 endPosition)
        {
            SoundManager.PlaySFX(SoundModel.Instance.CoinsPick, false, 0f, float.MaxValue, float.MaxValue, new Vector3(), null);
            int coinNumber = 0;
            if (currencyValue >= 30000)
            {
                coinNumber = 30;
            }
            else if (currencyValue >= 3000)
            {
                coinNumber = 17;
            }
            else if (currencyValue >= 300)
            {
                coinNumber = 12;
            }
            else if (currencyValue >= 100)
            {
                coinNumber = 7;
            }
            else
            {
                coinNumber = 3;
            }
            // The currency is credited at once with COINS_FLY, before any coin appears, so the
            // balance change does not wait on the animation.
            PaymentsScript.Instance.AddSoftCurrency(currencyValue, PaymentsScript.COINS_FLY);
            
            for (int i = 1; i <= coinNumber; i++)
            {
                // Each coin spawns after its own random delay of 0 to 0.5 seconds, so the coins
                // appear spread over time rather than in one frame.
                TimeoutSingleton.Add(UnityEngine.Random.value * 0.5f, () =>
                                                                      {
                                                                          PoolableItemGO template = ObjectFactoryGO._getNewObject("Prefabs/CoinPoolable");
                                                                          template.gameObject.transform.SetParent(transform);
                                                                          template.GetComponent<MoveFromCircle>().Init(startPosition, endPosition);
                                                                      });
            }
            
        }

        /// <summary>
        /// The Unity object check skips placement when loading yields nothing; this effect is only
        /// parented, with no position set.
        /// </summary>
        public void ShowParticlesSpecialOfferActivated()
        {
            GameObject go = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ParticleSpecialOfferActivated");
            if (go)
            {
                go.transform.SetParent(transform);
            }
        }

        public void ShowParticlesCoinsFall()
        {
            // Both coin-fall variants are placed at world position (0, 500, 0) and are not
            // parented under this transform.
            GameObject go = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ParticleCoinsFall");
            if (go)
            {
                go.transform.position = new Vector3(0,500, 0);
            }
        }
        
        public void ShowParticlesCoinsFall2()
        {
            GameObject go = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ParticleCoinsFall2");
            if (go)
            {
                go.transform.position = new Vector3(0,500, 0);
            }
        }
        
        public void ShowParticlesStarsSmall(Vector3 position)
        {
            GameObject go = LoadResourcesCache.Instance.LoadAndInit<GameObject>("Prefabs/ParticleStarsSmall");
            if (go)
            {
                go.GetComponent<ParticleSystem>().playbackSpeed = 4;
                go.transform.position = position;
            }
        }
        
        public void ShowParticlesChangeAG(Vector3 position, Color color)
        {
            // The AG methods share one order: parent under this transform, set the start colour,
            // then move to the given world position.
            ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticleChangeAG");
            if (ps)
            {
                ps.transform.SetParent(transform);
                ps.startColor = color;
                ps.transform.position = position;
            }
        }
        
        public void ShowParticlesWinAG(Vector3 position, Color color)
        {
            ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesWinAG");
            if (ps)
            {
                ps.transform.SetParent(transform);
                ps.startColor = color;
                ps.transform.position = position;
            }
        }
        
         public void ShowParticlesWin6AG(Vector3 position, Color color)
        {
            ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesWin6AG");
            if (ps)
            {
                ps.transform.SetParent(transform);
                ps.startColor = color;
                ps.transform.position = position;
            }
        }

        /// <summary>
        /// Unlike the other particle methods, this one returns the system so the caller can keep
        /// it, or null when loading yields nothing.
        /// </summary>
        public ParticleSystem ParticleGeneratorAG(Vector3 position, Color color)
        {
            ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticleGeneratorAG");
            if (ps)
            {
                ps.transform.SetParent(transform);
                ps.startColor = color;
                ps.transform.position = position;
                return ps;
            }

            return null;
        }
        
        /// <summary>
        /// The wheel-switch effects are placed like the AG ones but keep the prefab's own colour.
        /// </summary>
        public void ShowParticlesSwitchToHotWheele(Vector3 position)
        {
            ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesSwitchHotWheel");
            if (ps)
            {
                ps.transform.SetParent(transform);
                ps.transform.position = position;
            }
        }
         
         public void ShowParticlesSwitchToLuckyWheele(Vector3 position)
         {
             ParticleSystem ps = LoadResourcesCache.Instance.LoadAndInit<ParticleSystem>("Prefabs/ParticlesSwitchLuckyWheel");
             if (ps)
             {
                 ps.transform.SetParent(transform);
                 ps.transform.position = position;
             }
         }
    }
}
