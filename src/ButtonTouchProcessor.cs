/*
 * Raycasts each touch against the Button layer and tracks, per finger, which button it is over,
 * sending OnTouchEnter, OnTap and OnTouchExit messages to those objects. Entries are added on
 * Began or when a moving finger reaches a button, and removed on Ended or when the ray misses.
 * ProcessTouch always returns false, so later processors still see the touch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ButtonTouchProcessor : TouchProcessor
{
    public const string layerName = "Button";

    /// <summary>
    /// Finger id to the button currently under that finger.
    /// </summary>
    private Dictionary <int, GameObject> touches = new Dictionary <int, GameObject> ();

    public override bool ProcessTouch (
            int fingerId,
            Vector2 position,
            Vector2 deltaPosition,
            TouchPhase phase)
    {
        Ray ray = Camera.main.ScreenPointToRay (position);
        RaycastHit hit;
        int layerMask = 1 << LayerMask.NameToLayer (layerName);

        // A miss releases whatever button this finger held, so dragging off a button sends
        // OnTouchExit.
        if (!Physics.Raycast (ray, out hit, System.Single.MaxValue, layerMask)) {
            if (touches.ContainsKey (fingerId) && touches [fingerId] != null) {
                touches [fingerId].SendMessage ("OnTouchExit", SendMessageOptions.DontRequireReceiver);
                touches.Remove (fingerId);
            }
            return false; // do not block other processors and do not return with result!
        }

        GameObject menuButton = hit.collider.gameObject;

        switch (phase) {
            case TouchPhase.Began: {
                TouchEnter (fingerId, menuButton);
                touches [fingerId].SendMessage ("OnTap", SendMessageOptions.DontRequireReceiver);
                break;
            }
            case TouchPhase.Moved:
            case TouchPhase.Stationary: {
                // Sliding onto a different button exits the old one and enters the new one without
                // OnTap; a finger first seen while moving enters without a tap.
                if (touches.ContainsKey (fingerId) && menuButton != touches [fingerId]) {
                    touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
                    TouchEnter (fingerId, menuButton);
                }
                if (!touches.ContainsKey (fingerId)) {
                    TouchEnter (fingerId, menuButton);
                }
                break;
            }
            case TouchPhase.Ended: {
                if (touches.ContainsKey (fingerId)) {
                    touches[fingerId].SendMessage("OnTouchExit", SendMessageOptions.DontRequireReceiver);
                    touches.Remove (fingerId);
                }
                break;
            }
        }
        return false; // do not block other processors, no return with result!
    }

    /// <summary>
    /// Adds or replaces the finger's entry, then notifies the new button.
    /// </summary>
    private void TouchEnter (int fingerId, GameObject menuButton)
    {
        if (touches.ContainsKey (fingerId)) {
            touches [fingerId] = menuButton;
        } else {
            touches.Add (fingerId, menuButton);
        }
        touches [fingerId].SendMessage ("OnTouchEnter", SendMessageOptions.DontRequireReceiver);
    }
}
