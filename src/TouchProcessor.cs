using UnityEngine;

/// <summary>
/// Base class for touch handlers that TouchController creates by type and calls for each touch.
/// TouchController doesn't read the returned bool; only Block stops the chain.
/// </summary>
public abstract class TouchProcessor {
    public abstract bool ProcessTouch(int fingerId, Vector2 position, Vector2 deltaPosition, TouchPhase phase);
}
