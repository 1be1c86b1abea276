using UnityEngine;

public class ButtonColor : MonoBehaviour {

	public Color colorPressed;
	public float ttl = 0.5f;   // Time to live: Time the color remains on the button
	private float cur_ttl = 0.0f;

	private Color colorDefault;
	private bool pressed = false;

	// Use this for initialization
	void Start () {
		// Default colour is read once from the instance material and restored after ttl.
		colorDefault = transform.GetComponent<MeshRenderer>().material.GetColor("_Color");
	}
	
	// Update is called once per frame
	void Update () {
		if(pressed) {
			cur_ttl += Time.deltaTime;
			// A tap while still pressed repaints the button but does not restart the timer.
			if(cur_ttl > ttl) {
				transform.GetComponent<MeshRenderer>().material.SetColor("_Color", colorDefault);
				cur_ttl = 0.0f;
				pressed = false;
			}
		}
	}
	
	void OnTap() {
		transform.GetComponent<MeshRenderer>().material.SetColor("_Color", colorPressed);
		pressed = true;
	}

}
