/*
 * Runs scene changes through one persistent instance. GoToScene skips reloading the current scene
 * unless forced, then starts a coroutine that sends LeaveAnimation to every scene object, waits
 * TransitionTime seconds and loads the target. An empty name means level index 0.
 */
using UnityEngine;
using System.Collections;

public class TransitionManager : MonoBehaviour {
	private static TransitionManager _instance;
	private static string defaultName = "TransitionManager";
	
	private bool inTransition;
	private float transitionTime = 1.5f;
	
	/// <summary>
	/// Reuses an existing instance before creating one, and keeps a created one across scene loads
	/// so later calls find the same object.
	/// </summary>
	private static TransitionManager instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType(typeof(TransitionManager)) as TransitionManager;
				
				if (_instance == null) {
					GameObject go = new GameObject ();
					go.name = defaultName;
					_instance = go.AddComponent<TransitionManager>();
					DontDestroyOnLoad(go);
				}
			}
			return _instance;
		}
	}
	
	public static float TransitionTime {
		get { return instance.transitionTime; }
		set { instance.transitionTime = value; }
	}
	
	public static void GoToSceneImmediately(string sceneName) {
		Application.LoadLevel(sceneName);
	}
	
	public static void GoToScene(string sceneName) {
		GoToScene(sceneName, false);
	}
	
	public static void GoToScene(string sceneName, bool force) {
		if(!force) {
			if(Application.loadedLevelName == sceneName || 
			   (sceneName == string.Empty && Application.loadedLevel == 0)) {
				return;
			}
		}
		instance.StartCoroutine("GoToSceneImpl", sceneName);
	}
	
	IEnumerator GoToSceneImpl(string sceneName) {
		// A request made while another transition is still waiting is dropped, so the first
		// requested scene wins.
		if(inTransition) {
			yield break;
		}
		
		inTransition = true;
		GameObject[] allObjects = FindSceneObjectsOfType(typeof(GameObject)) as GameObject[];
		
		foreach(GameObject obj in allObjects) {
			
			obj.SendMessage("LeaveAnimation", SendMessageOptions.DontRequireReceiver);
		}
		
		yield return new WaitForSeconds(transitionTime);
		
		inTransition = false;
		if(sceneName == string.Empty) {
			Application.LoadLevel(0);
		}
		else {
			Application.LoadLevel(sceneName);
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
