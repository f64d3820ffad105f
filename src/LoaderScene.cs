/*
 * Splash-scene loader. It tweens the logo, small logo and background in and out, and meanwhile
 * loads MainScene asynchronously with activation held back. The scene switch waits until the
 * background fade has finished and loading reports at least 0.9. Then a short final tween calls
 * SwitchScene.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Transform = UnityEngine.Transform;

public class LoaderScene : MonoBehaviour {
	public GameObject logo, logoSmall, bg, loadingText;
	
	private AsyncOperation m_async;
    
	private bool m_fading;
	private bool m_animationsDone;
    
    void Awake () {
		// This keeps loading and tweens going while the app is unfocused and stops the screen from
		// dimming.
		Application.runInBackground=true;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Start(){
		logoSmall.GetComponent<Image>().color = new Color(1,1,1,0);
		bg.GetComponent<Renderer>().material.color = new Color(1,1,1,0);
		loadingText.GetComponent<Renderer>().material.color = new Color(1,1,1,0);
		logo.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
		logo.transform.localScale = new Vector3(0.7f,0.7f);
		logo.transform.DOScale(1,15);
		
		logo.GetComponent<Renderer>().material.DOColor(new Color(1,1,1,0),1f).SetDelay(0.7f).SetEase(Ease.InExpo);
		logoSmall.GetComponent<Image>().DOColor(new Color(1,1,1,1),1.5f).SetDelay(1.2f);

        // Only this tween's completion sets m_animationsDone, so Update waits for the last intro
        // step at 3.2 s.
        bg.GetComponent<Renderer>().material.DOColor (new Color(1,1,1,1), 1f).SetDelay(2.2f).OnComplete( AnimationCompleted);

		StartCoroutine (LoadScene ("MainScene"));
	}

	private void AnimationCompleted(){

		loadingText.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
		m_animationsDone = true;
	}
	    
	private IEnumerator LoadScene(string sceneName)
	{
		m_async = Application.LoadLevelAsync(sceneName);  
		// With activation held back, Unity's progress stops at 0.9, which is the threshold Update
		// checks.
		m_async.allowSceneActivation = false;
		
		yield return m_async;
	}
	
	private void SwitchScene(){
		if (m_async != null)
		{
			m_async.allowSceneActivation = true;
		}
	}
	
	private void Update() {
        // m_fading makes this block run only once. The 0.2-second tween to an unchanged colour
        // acts as a delay before SwitchScene.
        if (m_animationsDone && m_async != null && m_async.progress >= 0.9f && !m_fading) {
			
			m_fading = true;
			logo.GetComponent<Renderer>().material.color = new Color(1,1,1,0);
			bg.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
            
            bg.GetComponent<Renderer>().material.DOColor(new Color(1,1,1,1), 0.2f ).OnComplete( SwitchScene);
        }        
    }
}
