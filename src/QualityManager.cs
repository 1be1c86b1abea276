/*
 * A component whose Start and Update are both empty, so it has no effect.
 */
using UnityEngine;

public class QualityManager : MonoBehaviour 
{

	void Start () 
    {
    }
	
	void Update () 
    {
	}
}
