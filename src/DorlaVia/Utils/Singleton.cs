using UnityEngine;

namespace DorlaVia.Utils
{
  /// <summary>
  /// I discovered that a problem with MonoBehaviour Singletons is that you need to first check to see that an instance already exists, and if not, only then can you set the instance.
  /// </summary>
  /// <typeparam name="T">The MonoBehaviour of the singleton object.</typeparam>
  public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
  {
    /// <summary>
    /// Returns the current instance of the Singleton, or null if it was not set yet.
    /// </summary>
    public static T Instance
    {
      get
      {
        return _instance;
      }
    }

    /// <summary>
    /// Finds a scene instance or creates one, and keeps it across scene loads. Each T has its own
    /// static fields.
    /// </summary>
    public static T GetInstance()
    {
      // Once flagged as quitting, this returns null rather than creating a new object during
      // teardown.
      if (_applicationIsQuitting)
      {
        Debug.LogWarningFormat("[Singleton] Instance '{0}' already destroyed on application quit. Won't create again - returning null.", typeof (T).Name);
        return default (T);
      }
      // Serializes the find-or-create so that two callers cannot each create an instance.
      lock (_lock)
      {
        if (_instance == null)
        {
          _instance = (T) FindObjectOfType(typeof (T));
          // With duplicates in the scene, it logs and returns whichever one FindObjectOfType
          // picked.
          if (FindObjectsOfType(typeof (T)).Length > 1)
          {
            Debug.LogError("[Singleton] Something went really wrong - there should never be more than 1 singleton! Reopening the scene might fix it.");
            return _instance;
          }
          if (_instance == null)
          {
            Debug.LogFormat("[Singleton] An instance of \"{0}\" is being created.", typeof (T).Name);
            GameObject singleton = new GameObject {
                                                 name = "(singleton) " + typeof (T).Name 
                                                 };
            _instance = singleton.AddComponent < T > ();
            DontDestroyOnLoad(_instance.gameObject);
            Debug.LogFormat("[Singleton] An instance of \"{0}\" was protected with DontDestroyOnLoad.", typeof (T).Name);
          }
          else
          {
            // The prefix is added only once, so repeated calls don't lengthen the name.
            if (!_instance.gameObject.name.Contains("(singleton)"))
            {
              _instance.gameObject.name = "(singleton) " + _instance.gameObject.name;
            }
            DontDestroyOnLoad(_instance.gameObject);
            Debug.LogFormat("[Singleton] Initializing instance with existing component: \"{0}\" and protecting with DontDestroyOnLoad", _instance.gameObject.name);
          }
        }
        return _instance;
      }
    }

    /// <summary>
    /// The most recently awoken component becomes the instance. Initialize runs after _instance is
    /// set, so Instance is usable inside it.
    /// </summary>
    protected virtual void Awake()
    {
      if (_instance != null)
      {
        Debug.LogErrorFormat("[Singleton] An instance of \"{0}\" was already created", typeof (T).Name);
      }
      Destroy(_instance);
      if (!gameObject.name.Contains("(singleton)"))
      {
        gameObject.name = "(singleton) " + gameObject.name;
      }
      DontDestroyOnLoad(gameObject);
      Debug.LogFormat("[Singleton] Initializing Instance with existing component: \"{0}\" and protecting with DontDestroyOnLoad", gameObject.name);
      _instance = this as T;
      Initialize();
    }

    protected virtual void Initialize()
    {
    }

    /// <summary>
    /// The flag stops OnDestroy from marking the application as quitting, so GetInstance can create
    /// the instance again later.
    /// </summary>
    public void DestroyTemporarily()
    {
      _temporaryDestroy = true;
      Destroy(this);
    }

    /// <summary>
    /// Destroying the current instance other than through DestroyTemporarily counts as quitting and
    /// blocks further creation; a component that a newer one replaced in Awake does not.
    /// </summary>
    public virtual void OnDestroy()
    {
      if (!_temporaryDestroy && _instance == this)
      {
        _applicationIsQuitting = true;
      }
      _temporaryDestroy = false;
      Debug.Log("[Singleton] DESTROYING " + typeof (T).Name);
    }

    // Hold the instance...

    private static T _instance;
    private static readonly object _lock = new object();
    private static bool _applicationIsQuitting = false;
    private static bool _temporaryDestroy;
  }
}
