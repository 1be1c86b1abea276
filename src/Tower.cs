/*
 * Makes a tower fire once at the player each time it respawns. Start builds a private pool of
 * arrows (three when triple is set) and one spiked ball, all hidden. Update fires when the tower's
 * z falls below a trigger distance that grows with player speed. It chooses the triple volley, a
 * spiked ball by the controller's probability, or a single arrow. Burn stops firing until Respawn
 * resets both flags, and OnDestroy removes the pooled projectiles, which are not parented to the
 * tower.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tower : MonoBehaviour 
{
	public Transform arrow; //prefab
	public Transform spiky_ball; //prefab
	public float shootFrequency = 2.0f;
	public float shootDistance = 1.5f;
	public float PlayerVelocityDistanceMultiplier = 1.0f;
	/// <summary>
	/// True until the first shot; only Respawn sets it back, so each life fires once.
	/// </summary>
	private bool shoot = true;
	public Vector3 offset = Vector3.zero;
	private bool destroyed;
    public bool triple = false;      // If true Instantiate three arrows for each shot
    private Building CachedBuilding;
	private Player player;
	private List<Transform> arrows = new List<Transform>();
	private List<Transform> spiky_balls = new List<Transform>();
	private List<ArrowProjectile> behavior_arrow = new List<ArrowProjectile>();
	private List<SpikeBallProjectile> behavior_spike_ball = new List<SpikeBallProjectile>();
	
	void Start () {
		// Index 0 is the straight arrow; the triple branch in Update relies on indices 1 and 2
		// holding the side arrows.
		arrows.Add((Transform)Instantiate(arrow));
        behavior_arrow.Add(arrows[0].GetComponent<ArrowProjectile>());
        if (triple)
        {
            float sideArrowAngle = 15.0f;
            float sideArrowChildAngle = 10.0f;
            Transform sideArrow;
            sideArrow = (Transform)Instantiate(arrow);
            // Each side arrow turns 15 degrees about its own z while its children turn 10 degrees
            // back; the other side arrow mirrors both turns.
            sideArrow.Rotate(Vector3.forward * sideArrowAngle, Space.Self);
            for (int i = 0; i < sideArrow.GetChildCount(); i++)
            {
                Transform child = sideArrow.GetChild(i);
                child.Rotate(Vector3.forward * -sideArrowChildAngle, Space.Self);
            }
            arrows.Add(sideArrow);
            behavior_arrow.Add(sideArrow.GetComponent<ArrowProjectile>());

            sideArrow = (Transform)Instantiate(arrow);
            sideArrow.Rotate(Vector3.forward * -sideArrowAngle, Space.Self);
            for (int i = 0; i < sideArrow.GetChildCount(); i++)
            {
                Transform child = sideArrow.GetChild(i);
                child.Rotate(Vector3.forward * sideArrowChildAngle, Space.Self);
            }
            arrows.Add(sideArrow);
            behavior_arrow.Add(sideArrow.GetComponent<ArrowProjectile>());		
        }
		foreach (var currentArrow in arrows)
            currentArrow.gameObject.SetActiveRecursively(false);

		if (spiky_ball == null)
			Debug.LogError("Error [Tower]: Spiky Ball transform is not set.");
		else{
			spiky_balls.Add((Transform)Instantiate(spiky_ball));
		behavior_spike_ball.Add(spiky_balls[0].GetComponent<SpikeBallProjectile>());
			foreach (var currentBall in spiky_balls)
                currentBall.gameObject.SetActiveRecursively(false);
		}

		// Update reads player.Velocity; a missing player is logged, and the tower never shoots.
		player = (Player) FindObjectOfType(typeof(Player));
		if (player == null) Debug.LogError("Error [Tower]: No player found in scene.");
		CachedBuilding = gameObject.GetComponent<Building>();
	}
	
	void Update () {
		if (destroyed || player == null) return;
		if (shoot) {
			// Example: shootDistance 1.5, player speed 4 and multiplier 1.0 give a trigger at z <
			// 5.5, so faster play fires earlier.
			if (transform.position.z < shootDistance + player.Velocity * PlayerVelocityDistanceMultiplier) {
				shoot = false;
                Vector3 pos;
                if (triple)
                {
                    behavior_arrow[0].resetTrail();
                    arrows[0].gameObject.SetActiveRecursively(true);
                    // Height comes from the arrow prefab's position and x and z come from the
                    // tower; offset is then added on all three axes.
                    pos = arrow.position;
                    pos.x = transform.position.x;
                    pos.z = transform.position.z;
                    pos = pos + offset;
                    arrows[0].position = pos;
                    behavior_arrow[1].resetTrail();
                    arrows[1].gameObject.SetActiveRecursively(true);
                    pos = arrow.position;
                    pos.x = transform.position.x;
                    pos.z = transform.position.z;
                    pos = pos + offset;
                    arrows[1].position = pos;
                    behavior_arrow[2].resetTrail();
                    arrows[2].gameObject.SetActiveRecursively(true);
                    pos = arrow.position;
                    pos.x = transform.position.x;
                    pos.z = transform.position.z;
                    pos = pos + offset;
                    arrows[2].position = pos;
                }
                else
                {
                    // The spiked ball is an option only in single-shot mode and only when one was
                    // created. A random draw between 0 and 1 is compared against the controller's
                    // current probability.
                    bool spikyball = spiky_balls.Count > 0 && (UnityEngine.Random.Range(0f, 1f) < CachedBuilding.controller.SpikyBallCurrentProbability);
                if (spikyball)
                {
                    Transform ball = spiky_balls[0];

                    // Unlike the arrows, the ball is activated through its own behaviour and aimed
                    // after it is moved.
                    behavior_spike_ball[0].activate();
                    pos = ball.position;
                    pos.x = transform.position.x;
                    pos.z = transform.position.z;
                    pos = pos + offset;
                    ball.position = pos;
                    behavior_spike_ball[0].projectileAim();
                }
                else
                {
                    behavior_arrow[0].resetTrail();
                    arrows[0].gameObject.SetActiveRecursively(true);
                    pos = arrow.position;
                    pos.x = transform.position.x;
                    pos.z = transform.position.z;
                    pos = pos + offset;
                    arrows[0].position = pos;
                }

                }
			}
		}	
	}

	void Respawn () {
		destroyed = false;
        shoot = true;
	}
	
	/// <summary>
	/// Marks the tower destroyed so Update stops; a second Burn before Respawn changes nothing.
	/// </summary>
	void Burn () {
		if (destroyed) return;
		destroyed = true;
	}
	
	void OnDestroy() {
		// Null checks cover projectiles already destroyed elsewhere; the side arrows exist only
		// when triple is set.
		if (spiky_balls.Count > 0 && spiky_balls[0] != null)
			Destroy(spiky_balls[0].gameObject);
		if (arrows[0] != null)
			Destroy(arrows[0].gameObject);
        if (triple)
        {
            if (arrows[1] != null)
                Destroy(arrows[1].gameObject);
            if (arrows[2] != null)
                Destroy(arrows[2].gameObject);
        }
	}
}
