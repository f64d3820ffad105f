/*
 * Gives a particle system's renderer a material built from _Texture and, in play mode, destroys
 * the GameObject once the system has no live particles. Materials are cached in a static
 * dictionary keyed by texture, with one slot for each mix of _Colorize and _BlendModeAdd. Every
 * instance with the same texture and flags therefore shares one material object. OnEnable runs
 * Init, which fetches the ParticleSystem that Update polls, and then Refresh; OnDisable clears the
 * renderer's material again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Main.src.app.components
{
    /// <summary>
    /// Holds up to four lazily created materials for one texture, one per shader and blend choice.
    /// </summary>
    public class MaterialStorage
    {
        public Material _Normal;
        public Material _Add;

        public Material _ColorizeAdd;
        public Material _ColorizeNormal;
    }

    [RequireComponent (typeof(ParticleSystem))]
    [ExecuteInEditMode()]
	public class ParticleSystemAdvanced : MonoBehaviour
	{
		private ParticleSystem m_ParticleSystem;

	    /// <summary>
	    /// Shared by all instances; nothing in this class removes entries, so cached materials last
	    /// as long as the dictionary does.
	    /// </summary>
	    public static Dictionary<Texture2D, MaterialStorage> DICTONARY = new Dictionary<Texture2D, MaterialStorage>();

		public bool _AutoDestroy = true;
		public bool _BlendModeAdd = false;
		public bool _Colorize = true;
		public Texture2D _Texture = null;

        private Color? m_Inicialized = null;

        void OnEnable()
        {
            Init();
            Refresh();
        }

        public void Init()
        {
            if(m_Inicialized == null)
            {
                m_Inicialized = new Color();
            }

			m_ParticleSystem = this.GetComponent<ParticleSystem>();
        }

        void OnDisable()
        {
        	Renderer r = this.GetComponent<Renderer>();

        	// Clears the material on disable; OnEnable assigns it again through Refresh, which
        	// does so only with a texture.
        	if(_Texture != null) r.sharedMaterial = null;
        }

        void OnDestroy()
        {
            m_Inicialized = null;
        }

        private void Refresh()
        {
            // Without a texture the renderer's material is left as it is.
            if(_Texture != null)
            {
            	if(!DICTONARY.ContainsKey(_Texture))
                {
                    DICTONARY[_Texture] = new MaterialStorage();
            	}

            	MaterialStorage storage = DICTONARY[_Texture];

                Material mat = null;

                // Each branch creates its material only while its slot is empty and then reads it
                // from the slot, so a later call with the same texture reuses it.
                if (_Colorize)
                {	
                	if(_BlendModeAdd)
                	{
                		if(storage._ColorizeAdd == null)
                		{
		                    mat = new Material(Shader.Find("ts/fast/ColorizeBasic"));
		                    mat.SetTexture("_MainTex", _Texture);
                            // The additive colorize variant sets source blending to SrcAlpha and
                            // destination blending to One; the normal colorize variant leaves
                            // these shader properties as they are.
                            mat.SetInt("MySrcMode", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                            mat.SetInt("MyDstMode", (int)UnityEngine.Rendering.BlendMode.One);
                            storage._ColorizeAdd = mat;
                		}

                		mat = storage._ColorizeAdd;
                	}
                	else
                	{
                		if(storage._ColorizeNormal == null)
                		{
		                    mat = new Material(Shader.Find("ts/fast/ColorizeBasic"));
		            		mat.SetTexture("_MainTex", _Texture);
                            storage._ColorizeNormal = mat;
                		}

                		mat = storage._ColorizeNormal;
                	}
                }
                else
                {
                	if(_BlendModeAdd)
                	{
                		if(storage._Add == null)
                		{
		                    mat = new Material(Shader.Find("ts/fast/SpriteAdd"));
		            		mat.SetTexture("_MainTex", _Texture);
		            		storage._Add = mat;
                		}

                		mat = storage._Add;
                	}
                	else
                	{
                		if(storage._Normal == null)
                		{
		                    mat = new Material(Shader.Find("ts/fast/SpriteAlpha"));
		            		mat.SetTexture("_MainTex", _Texture);
		            		storage._Normal = mat;
                		}

                		mat = storage._Normal;
                	}
                }

        		Renderer r = this.GetComponent<Renderer>();
        		r.sharedMaterial = mat;
            }
        }

		public void Update () {
            if (Application.isPlaying)
            {
            	// Update runs in edit mode too, but destruction happens only while playing and
            	// with _AutoDestroy set.
            	if(_AutoDestroy)
            	{
                	if(!m_ParticleSystem.IsAlive())
                	{
		                    Destroy(this.gameObject);
                	}
				}
			}
		}
	}
}
