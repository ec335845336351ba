/*
 * Holds a global pause flag and time scale, reached through the Instance set in Awake.
 */
using UnityEngine;

public class FTimeManager : MonoBehaviour
{
	public static FTimeManager Instance;

	public bool IsPaused;
	public float Scale = 1f;

	void Awake()
	{
		Instance = this;
	}
}
