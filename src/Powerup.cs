/*
 * A pickup prop that picks its localisation token from the current dragon type in Start and
 * returns itself to the Controller once it falls behind the camera. When touched, it sends its
 * configured message to the other collider, plays its sound and logs its localised name. It also
 * rises, fades and scales up, then releases itself when the scale tween completes.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {
	
	private Controller controller;
	
	public string 		PowerupNormalDragonName;
	public string 		PowerupWaterDragonName;
	
	private string powerupName;				// Localize Token Name
	
	public  string PowerupName
	{
		get{ return TextManager.GetText(this.powerupName); }		// Get Localize Name
		set{ this.powerupName = value; }
	}
	public string powerupMessage;
	
	public float destroyDistance = 5;
	public bool released = false;
	
	private Vector3 scale;
	private Material sharedMat;
	
	void Start () {
		controller = (Controller) FindObjectOfType(typeof(Controller));
		scale = transform.localScale;
		sharedMat = renderer.sharedMaterial;
		
		if(ThemeManager.getCurrentDragon() == DragonsTypes.NormalDragon)
		{ 
			powerupName = PowerupNormalDragonName; 
		}
		else  // ThemeManager.getCurrentDragon() == DragonsTypes.WaterDragon
		{
			powerupName = PowerupWaterDragonName;
		}
	}
	
	void Update () {
		// With the camera at z 10 and destroyDistance 5, the prop is released once its z drops
		// below 5.
		if (transform.position.z < Camera.main.transform.position.z - destroyDistance)
		{
			Release();
		}
	}
	
	void Release()
	{
		if(!released)
		controller.ReleaseProp(transform);
	}
	
	/// <summary>
	/// Restores the saved scale and the shared material, undoing the scale and fade changes from
	/// the pickup tweens.
	/// </summary>
	void Respawn()
	{
		released = false;
		transform.localScale = scale;
		renderer.material = sharedMat;
	}
	
	void  OnTriggerEnter ( Collider other  ){
		other.gameObject.SendMessage(powerupMessage, SendMessageOptions.DontRequireReceiver);
		
		AudioManager.PlaySFX(audio);
		
		float pickupTime = .5f;
		iTween.MoveBy(gameObject,Vector3.up,pickupTime);
		iTween.FadeTo(gameObject,0,pickupTime);
		iTween.ScaleBy(gameObject, iTween.Hash("amount", Vector3.one * 2, "time", pickupTime, "oncomplete", "OnPickedComplete", "oncompletetarget", gameObject));
		
		// Log description
		LogHUD logHud = (LogHUD) FindObjectOfType(typeof(LogHUD));
		logHud.Log(PowerupName);
	}
	
	void OnPickedComplete()
	{
		Release();
	}
}
