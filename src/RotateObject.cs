using UnityEngine;

/// <summary>
/// Spins about axis in local space at speed degrees per second.
/// </summary>
public class RotateObject : MonoBehaviour
{
    public float speed = 1.0f;
    public Vector3 axis = Vector3.right;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(axis, Time.deltaTime * speed);
    }
}
