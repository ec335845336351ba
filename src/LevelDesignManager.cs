/*
 * Attaches as a component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class LevelDesignManager : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
