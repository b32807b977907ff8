/*
 * Shows a loading overlay that survives scene changes. LoadLevel stores the target scene in a
 * static field and spawns the Loader prefab only when none exists. Load switches scenes at most
 * once. After the new scene arrives, the overlay's scale and rotation tweens play backward and the
 * object then destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Loader : MonoBehaviour {

	public TweenScale tweenScale;
	public TweenRotation tweenRotate;

	public static GameObject instance = null;
	public static string loadLevelName;

	private const float FADEOUT_DELAY = 0.8f;
	private bool hasLoaded;

	private int counter = 1;

	// Use this for initialization
	void Awake () {
		name = "Loader";
		DontDestroyOnLoad(transform.gameObject);
	}

	void Start () {
		InvokeRepeating("ChangeCounter", 0.35f, 0.35f);
		hasLoaded = false;
	}

	public static void LoadLevel(string levelName){
		loadLevelName = levelName;
		CheckInstance();
	}
	
	static void CheckInstance() {
		
		if(!instance) {
			// Once the overlay is destroyed, Unity's null comparison makes !instance true again,
			// so the next LoadLevel spawns a fresh one.
			instance = Instantiate(Resources.Load("Prefabs/Loader"), Vector3.zero,Quaternion.identity) as GameObject;
		    Resources.UnloadUnusedAssets();		
		}

	}
	
	public void Load() {

		if (!hasLoaded) {
			hasLoaded = true;
			Application.LoadLevel(loadLevelName);
		}

	}

    void OnLevelWasLoaded() {
		StartCoroutine(FadeOut());
    }
	 
	IEnumerator FadeOut() {
		
		tweenScale.delay  = FADEOUT_DELAY;
		tweenRotate.delay = FADEOUT_DELAY;
		tweenScale.Play(false);
		tweenRotate.Play(false);
		
		StartCoroutine(Destroy());
		yield return new WaitForSeconds(0.35f);

	}
	
	void ChangeCounter(){
		counter++;		
		if(counter > 3){
			counter = 1;
		}
	}

	public IEnumerator Destroy(){
		// The wait of 1.4 s outlasts the 0.8 s tween delay, so the reversed tweens start before
		// the object is removed.
		yield return new WaitForSeconds(1.4f);
		Destroy(gameObject);
	}

}
