/*
 * Moves a projectile down in world space and sideways toward the object tagged Dragon, and damages
 * it on contact. Awake finds the dragon and sets the sideways speed once. Update applies both
 * speeds and deactivates the projectile once it passes behind the main camera on z. A trigger
 * contact with the dragon sends Hit with damage and deactivates the projectile. activate turns it
 * back on and refreshes its themed look.
 */
using UnityEngine;

public class SpikeBallProjectile : MonoBehaviour 
{
    public float velocity = 1;
    private float horizontal_speed; // It will be calculated at projectileAim()
    public float damage = 20;
    public float fadeTime = 0.5f;

    public SpikeBallProjectileRender projectile_render;

    public float AimFactor = 0.2f;
    private GameObject dragon;

	void Awake () 
    {
        dragon = GameObject.FindGameObjectWithTag("Dragon");
        if (projectile_render == null)
        {
            Debug.LogError("Error [SpikeBallProjectile]: projectile render not set.");
        }
        if (dragon == null)
        {
            Debug.LogError("Error [SpikeBallProjectile]: no dragon found.");
        }
        else
        {
            projectileAim();
        }
	}

    void Update()
    {
        transform.Translate(-Vector3.up * velocity * Time.deltaTime, Space.World);
        transform.Translate(horizontal_speed * Time.deltaTime, 0, 0);

        if (transform.position.z < Camera.main.transform.position.z)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
    
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Dragon"))
        {
            other.gameObject.SendMessage("Hit", damage, SendMessageOptions.DontRequireReceiver);
            gameObject.SetActiveRecursively(false);
        }
    }

    public void projectileAim()
    {
        // Example: dragon at x 4, projectile at x 0 and AimFactor 0.2 give a sideways speed of 0.8
        // units per second.
        horizontal_speed = (dragon.transform.position.x - transform.position.x) * AimFactor;
    }
    public void activate()
    {
        gameObject.SetActiveRecursively(true);
        projectile_render.activate();
    }
}
