using UnityEngine;

/// <summary>
/// Orbits the world origin around the world up axis, speed in degrees per second.
/// </summary>
public class RotateAroundObject : MonoBehaviour
{
    public float speed=20f;

    // Use this for initialization
    void Start ()
    {
	
	}
	
    // Update is called once per frame
    void Update ()
    {
        transform.RotateAround (Vector3.zero, Vector3.up, speed * Time.deltaTime);
    }
}
