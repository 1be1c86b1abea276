/*
 * Scales immediate-mode GUI to a 960x640 reference layout by screen height, and converts scene
 * placeholder objects and fractional rects into rects in that scaled space.
 */
using UnityEngine;

public class GUIHelper {
	static Vector2 referenceSize = new Vector2(960,640);
	
	public static void MakeRelative() {
		// Only height sets the scale, e.g. 1280x720 gives 1.125, so usable width varies with
		// aspect ratio.
		float scale = Screen.height / referenceSize.y;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3(scale,scale,1));
	}
	
	public static Vector2 GetSize() {
		return referenceSize;
	}
	
	public static Rect GetFullscreenRect() {
		float scale = Screen.height / referenceSize.y;
		// Full screen in scaled units: on 1280x720 it is about 1137.8 by 640.
		return new Rect(0, 0, Screen.width / scale, Screen.height / scale);
	}
	
	public static Rect AbsRect(Rect relrect) {
		 Rect r = new Rect();
		
		// Input values are fractions of the reference size, e.g. x 0.5 gives 480.
		r.x = relrect.x * referenceSize.x;
		r.y = relrect.y * referenceSize.y;
		r.width = relrect.width * referenceSize.x;
		r.height = relrect.height * referenceSize.y;
		
		return r;
	}
	
	public static Rect PlaceholderToRect(GameObject placeholder) {
		Bounds placeholderBounds = placeholder.renderer.bounds;
		// Hides the placeholder once its bounds have been read.
		placeholder.SetActiveRecursively(false);
		
		Vector3 min = Camera.main.WorldToScreenPoint(placeholderBounds.min);
		Vector3 max = Camera.main.WorldToScreenPoint(placeholderBounds.max);
		
		float x = min.x;
		float y = max.y;
		
		float width = max.x - x;
		float height = y - min.y;
		
		// Flips y, because screen points count up from the bottom while GUI rects count down from
		// the top, then divides by the scale MakeRelative applies.
		y = Screen.height - y;
		
		float scale = Screen.height / referenceSize.y;
		
		x /= scale;
		y /= scale;
		width /= scale;
		height /= scale;
		
		return new Rect(x,y,width,height);
	}
}
