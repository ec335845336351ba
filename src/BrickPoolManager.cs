/*
 * Keeps a pool of inactive brick clones under this object and moves them between the disabled and
 * enabled lists. Init clones each prefab in brickTypes maxAmount times. GetBrick takes the first
 * disabled clone that matches the type and side. DisableBrick and DisableAll return clones to the
 * disabled list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrickPoolManager : MonoBehaviour 
{
	public List<Brick> brickTypes;
	[SerializeField]
	List<Brick> _enabledBricks;
	[SerializeField]
	List<Brick> _disabledBricks;

	public void Init (int maxAmount)
	{
		for (int i = 0; i < brickTypes.Count; ++i)
		{
			SetupBrick (brickTypes [i], maxAmount);
		}
	}

	public Brick GetBrick (Brick.Type type, Brick.Side side)
	{
		return EnableBrick (type, side);
	}

	public void DisableBrick (Brick brick)
	{
		_enabledBricks.Remove (brick);
		_disabledBricks.Add (brick);
		brick.isEnabled = false;
		brick.gameObject.SetActive (false);
	}

	public void DisableAll ()
	{
		while(_enabledBricks.Count > 0)
		{
			// Each call removes that brick from the enabled list, so the loop ends once the list
			// is empty.
			DisableBrick (_enabledBricks[_enabledBricks.Count - 1]);
		}
	}

	Brick EnableBrick (Brick brick)
	{
		brick.isEnabled = true;
		brick.gameObject.SetActive (true);
		_disabledBricks.Remove (brick);
		_enabledBricks.Add (brick);
		return brick;
	}

	Brick EnableBrick (Brick.Type type, Brick.Side side)
	{
		// Find returns null when no disabled clone matches; the catch then logs the type and side,
		// and null is returned.
		Brick brick = _disabledBricks.Find (x=> x.type == type && x.side == side);
		try
		{
			brick.gameObject.SetActive (true);
			brick.isEnabled = true;
			_disabledBricks.Remove (brick);
			_enabledBricks.Add (brick);
		} //For debuging
		catch
		{
			Debug.Log (type + "  " + side);
		}
		return brick;
	}

	void SetupBrick (Brick brick, int amount)
	{
		for (int i = 0; i < amount; ++i)
			_disabledBricks.Add (GetBrickClone (brick));
	}

	Brick GetBrickClone (Brick brick)
	{
		GameObject clone = Instantiate (brick.gameObject);
		clone.transform.SetParent (transform, false);
		clone.SetActive (false);
		clone.GetComponent<Brick> ().isEnabled = false;
		return clone.GetComponent<Brick> ();
	}
}
