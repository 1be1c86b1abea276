using UnityEngine;

/// <summary>
/// The "+1"/"-1" shown over a burnt building. Building activates it and sends SetAmount; it hides
/// itself again after showTime seconds, ready for the next burn.
/// </summary>
public class ScoreIndicator : MonoBehaviour {

	public float showTime = 1.0f;
	// 0 until the first SetAmount, so a fresh copy hides at its first frame.
	private float hideAt;

	void SetAmount(int amount) {
		GetComponentInChildren<TextMesh>().text = amount.ToString("+0;-0;0");
		hideAt = Time.time + showTime;
	}

	void Update() {
		if (Time.time >= hideAt)
			gameObject.SetActiveRecursively(false);
	}
}
