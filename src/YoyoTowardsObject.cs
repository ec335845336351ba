using UnityEngine;

/// <summary>
/// Moves toward target until within minDistance, then backs away until maxDistance, repeating.
/// </summary>
public class YoyoTowardsObject : MonoBehaviour
{
    public Transform target;
    public float minDistance=20f;
    public float maxDistance=100f;
    public float speed=20f;
    float _sqrMinDist, _sqrMaxDist;
    float _dir=1f;
    float _sqrDist;
    bool _allowChangeDirection;

    // Use this for initialization
    void Start ()
    {
	
	}
	
    // Update is called once per frame
    void Update ()
    {
        _sqrDist = Vector3.SqrMagnitude(transform.position-target.position);
        // Squared so they compare with the squared distance without a square root.
        _sqrMinDist=minDistance*minDistance;
        _sqrMaxDist=maxDistance*maxDistance;
        _allowChangeDirection=_sqrDist<=_sqrMinDist || _sqrDist>=_sqrMaxDist;
        if(_allowChangeDirection)
        {
            // Between the bounds the previous direction is kept; _dir starts at 1, so the object
            // first moves toward the target.
            _dir=(_sqrDist<=_sqrMinDist)?-1:(_sqrDist>=_sqrMaxDist)?1:-1;
        }
        float step=_dir* speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, target.position, step);

    }
}
