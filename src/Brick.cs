/*
 * Marks a pooled brick with its type and side, and shows a coin child object only on normal
 * bricks.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Brick : MonoBehaviour
{
	public bool isEnabled;
	public enum Type { NORMAL, SPECIAL, SPECIAL_INVERTED, BOMB, JETPACK, NOT_SETTED }
	public Type type;
	public enum Side { LEFT, RIGHT, BOTH, NOT_SETTED }
	public Side side;
	/// <summary>
	/// On a non-normal brick, setting true stores false and leaves the first child untouched, and
	/// the getter reports false.
	/// </summary>
	public bool HasCoin{ 
	get { return type == Brick.Type.NORMAL ? _hasCoin : false; }
	set { if(type == Brick.Type.NORMAL)
			{
				_hasCoin = value;
				this.transform.GetChild(0).gameObject.SetActive(_hasCoin);	
			} else
			{
				_hasCoin = false;
			}
		} }
	bool _hasCoin;
	public bool IsSpecial { get { return type == Type.SPECIAL || type == Type.SPECIAL_INVERTED; } }
	public bool IsBomb { get { return type == Brick.Type.BOMB; } }
	public bool IsJetpack { get { return type == Brick.Type.JETPACK; } }
	public bool IsLeft { get { return side == Side.LEFT; } }
}
