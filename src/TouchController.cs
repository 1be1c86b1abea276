/*
 * A singleton that turns mouse or touch input into per-touch calls on registered TouchProcessors
 * each LateUpdate. Processors are created once per type, kept in a PriorityList and called in
 * ascending priority. Any processor can call Block to stop the rest for the current touch. Off
 * Android and iOS, the left mouse button acts as one touch with id -1; on those platforms, each
 * Unity touch is passed on with a delta from its last known position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TouchController : MonoBehaviour {
    #region Private Properties
    private const string defaultName = "TouchController";
    
    /// <summary>
    /// Last known position per finger id, used to compute deltas; entries are dropped when a touch
    /// ends or is cancelled.
    /// </summary>
    private Dictionary<int, Vector2> positions = new Dictionary<int, Vector2>();
    private Vector2 mouseDeltaPosition;
    private Vector2 mousePosition;
    private TouchPhase mousePhase;
    private PriorityList<TouchProcessor> touchProcessors = new PriorityList<TouchProcessor>();
    private Dictionary<Type, TouchProcessor> mapProcessors = new Dictionary<Type, TouchProcessor>();
    private bool processBlocked = false;
    /// <summary>
    /// The fixed id reported for the mouse pointer.
    /// </summary>
    private int mouseID = -1;
    private bool ignoreTouchsUntilNextFrame = false;
    #endregion
    
    #region Singleton
    private static TouchController _instance = null;

    /// <summary>
    /// Lazily finds a TouchController in the scene, or creates a GameObject with one, so the static
    /// methods work without any setup.
    /// </summary>
    private static TouchController instance {
        get {
			if (_instance == null) {
                _instance = FindObjectOfType( typeof( TouchController)) as TouchController;
                
                if (_instance == null) {
                    GameObject go = new GameObject();
					go.name = defaultName;
                    _instance = go.AddComponent<TouchController>();
                }
			}
			
			return _instance;
        }
    }
    #endregion
    
    #region MonoBehaviour
    private void Start() {
		Input.multiTouchEnabled = true;
    }
    
    private void LateUpdate() {
		// Usado para não receber mais toques quando perder o foco.
		if (Time.timeScale <= 0)
			ignoreTouchsUntilNextFrame = true;
		
		// While timeScale is 0 or below, the flag is set and cleared in the same frame, so every
		// paused frame is skipped. A call to IgnoreTouchsUntilNextFrame skips one frame.
		if (ignoreTouchsUntilNextFrame) {
			ignoreTouchsUntilNextFrame = false;
			return;
		}
		
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer) {
            // Calcula toque na tela através do Mouse.
            mouseDeltaPosition = new Vector2(
                Input.mousePosition.x,
                Input.mousePosition.y
            ) - mousePosition;
            
            mousePosition = new Vector2(
                Input.mousePosition.x,
                Input.mousePosition.y
            );
            
            int id = this.mouseID;
            
            // Button down gives Began and release gives Ended; held gives Moved or Stationary
            // depending on the delta. With no button held, the phase is Canceled, so processors
            // are still called every frame.
            if (Input.GetMouseButtonDown(0)) {
                this.mousePhase = TouchPhase.Began;
            } else if (Input.GetMouseButtonUp(0)) {
                this.mousePhase = TouchPhase.Ended;
            } else if (Input.GetMouseButton(0)) {
                if (this.mouseDeltaPosition == Vector2.zero) {
                    this.mousePhase = TouchPhase.Stationary;
                } else {
                    this.mousePhase = TouchPhase.Moved;
                }
            } else {
                this.mousePhase = TouchPhase.Canceled;
            }
            
            Vector2 position = this.mousePosition;
            Vector2 deltaPosition = this.mouseDeltaPosition;
            TouchPhase phase = this.mousePhase;
            
            // Cleared before each touch, so Block affects only the touch being processed.
            this.processBlocked = false;
            
            for (int i = 0; i < touchProcessors.Count; i++) {
                this.touchProcessors[i].ProcessTouch(id, position, deltaPosition, phase);
                
                if (this.processBlocked) {
                    break;
                }
            }
        } else {
            for (int i = 0; i < Input.touchCount; i++) {
                Touch touch = Input.GetTouch(i);
                int id = touch.fingerId;
                TouchPhase phase = touch.phase;
                Vector2 position = touch.position;
                Vector2 deltaPosition;
                
                // A finger seen for the first time gets a zero delta; the zero stored here is
                // overwritten or removed just below.
                if (positions.ContainsKey(id)) {
                    deltaPosition = touch.position - positions[id];
                } else {
                    deltaPosition = Vector2.zero;
                    positions.Add(id, deltaPosition);
                }
                
                // Removing finished touches makes a reused finger id start again with a zero
                // delta.
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                    positions.Remove(id);
                } else {
                    positions[id] = position;
                }
                
                this.processBlocked = false;
                
                for (int j = 0; j < touchProcessors.Count; j++) {
                    touchProcessors[j].ProcessTouch(id, position, deltaPosition, phase);
                    
                    if (this.processBlocked) {
                        break;
                    }
                }
            }
        }
    }
    #endregion
    
    #region Touch Processor Management
    /// <summary>
    /// A type that is already registered is ignored, and its first priority is kept.
    /// Activator.CreateInstance needs a public parameterless constructor on the type.
    /// </summary>
    public static void AddTouchProcessor( int priority, Type type) {
        if (HasTouchProcessor(type)) {
            return;
        }

        if (!type.IsSubclassOf(typeof(TouchProcessor))) {
            Debug.Log("TouchController::Error registering processor: " + type.Name + " is not a Subclass of TouchProcessor");
            return;
        }
        
        instance.mapProcessors.Add(type, (TouchProcessor)Activator.CreateInstance(type));
        instance.touchProcessors.Add(priority, instance.mapProcessors[type]);
    }
    
    public static void AddTouchProcessor( Type type) {
        // The default priority is far above explicit values such as 100, so these processors run
        // after those.
        AddTouchProcessor( 1073741823, type);
    }
    
    public static bool HasTouchProcessor(Type type) {
        return instance.mapProcessors.ContainsKey(type);
    }

    /// <summary>
    /// Removes the instance from both the ordered list and the type map, keeping the two in step.
    /// </summary>
    public static void RemoveTouchProcessor(Type type) {
        if (!HasTouchProcessor(type)) {
            return;
        }

        instance.touchProcessors.Remove(instance.mapProcessors[type]);
        instance.mapProcessors.Remove(type);
    }
    
    /// <summary>
    /// Only affects processors after the caller in the current touch's loop; processBlocked resets
    /// for the next touch.
    /// </summary>
    public static void Block() {
        instance.processBlocked = true;
    }
    #endregion

	//! Ignora qualquer toque até o próximo frame.
	public static  void IgnoreTouchsUntilNextFrame() {
		// Takes effect at the next LateUpdate, which then processes no input.
		instance.ignoreTouchsUntilNextFrame = true;
	}
}
