using UnityEngine;

public class Button : MonoBehaviour {
    private Color originalColor;
    private GameObject label;
    // Use this for initialization
    void Start () {
        // Moves this object to the layer that ButtonTouchProcessor raycasts against. On any other
        // layer, touches miss the button.
        TouchController.AddTouchProcessor(100, typeof(ButtonTouchProcessor));

        // set the button to the specific layer
        gameObject.layer = LayerMask.NameToLayer ("Button");

        // The first child is the label. Its starting color is kept so OnTouchExit can undo the
        // press tint.
        if (transform.GetChildCount () > 0) {
            label = transform.GetChild(0).gameObject;
            originalColor = label.renderer.material.color;
        }
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    // Animate pressing the button
    void OnTap () {
        if (label != null) {
            label.renderer.material.color = new Color (0.6627451f, 0.6627451f, 0.6627451f, 1);
        }
    }

    // Reset the animation on button release
    void OnTouchExit () {
        if (label != null) {
            label.renderer.material.color = originalColor;
        }
    }
}
