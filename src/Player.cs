using UnityEngine;

public class Player : MonoBehaviour
{
    private bool died = false;
    public float Velocity { get { return velocity; } set { velocity = value; } }
    private float velocity = 0.1f;
    // Use this for initialization
    private void Start()
    {
    }
    // Update is called once per frame
    private void Update()
    {
    }
    /// <summary>
    /// The died flag sends the gameplay-end event only once. Velocity is zeroed on every call.
    /// </summary>
    private void Die()
    {
        // Call static event
        if (!died)
        {
            LogEvents.logGameplayEnd();
			died = true;
        }
        velocity = 0;
    }
}
