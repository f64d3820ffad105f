/*
 * Destroys its GameObject in the first Update after the ParticleSystem found in Start has no live
 * particles; without a ParticleSystem it never does.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    public class ParticleSystemAutoDestroy : MonoBehaviour
	{
		ParticleSystem ps;

        public void Start()
        {
			ps = GetComponent<ParticleSystem>();
        }

        public void Update()
        {
			if(ps && !ps.IsAlive())
			{
                Destroy(this.gameObject);
			}
		}
		
	}
}
