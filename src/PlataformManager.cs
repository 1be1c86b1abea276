/*
 * Serves the selected platform target and build category through static getters backed by a lazily
 * found or created singleton that survives scene loads.
 */
using UnityEngine;

public class PlataformManager : MonoBehaviour {

	public PlataformTarget selectedPlataform;
	public Category selectedCategory;
	
	private static PlataformManager _instance = null;
	/// <summary>
	/// Looks for an existing manager in the scene first; if there is none, it creates one on a new
	/// GameObject with EDITOR and Debug as defaults.
	/// </summary>
	private static PlataformManager instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(PlataformManager)) as PlataformManager;
				
				if (_instance == null) {
					GameObject obj = new GameObject ();
					obj.name = "AUTO PlataformMng";
					_instance = obj.AddComponent<PlataformManager>();
					
					//default value
					_instance.selectedPlataform = PlataformTarget.EDITOR;
					_instance.selectedCategory = Category.Debug;
					
					if(_instance == null)
						Debug.LogWarning ("PlataformManager Class was NOT instantiate!!");
					else
						Debug.LogWarning ("PlataformManager Class was AUTO instantiate!!");
				}
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		// Keeps the manager across scene loads so the cached instance stays valid.
		DontDestroyOnLoad(gameObject);
	}

	public static PlataformTarget getPlataformTarget ()
	{
		return instance.selectedPlataform;
	}
	
	public static Category getCategory ()
	{
		return instance.selectedCategory;
	}
	
	public static bool isDebug ()
	{
		// True only for the Debug category, which is the default of an auto-created manager.
		return (getCategory () == Category.Debug);
	}
}
