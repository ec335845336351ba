using UnityEngine;

public static class FTools
{
	public static float FloatAbs(float value)
	{
		return value < 0 ? -value : value;
	}

	public static void DestroyItemsIn(GameObject[] items, bool deactivate = true)
	{
		foreach (GameObject item in items)
		{
			// Destroy waits for the end of the frame; deactivating hides the item at once.
			if (deactivate)
				item.SetActive(false);
			Object.Destroy(item);
		}
	}

	public static int IndexOf(string[] items, string item)
	{
		return System.Array.IndexOf(items, item);
	}

	public static float Round(float value, int digits)
	{
		return (float)System.Math.Round(value, digits);
	}

	public static int RandomInt(int min, int max)
	{
		return Random.Range(min, max);
	}
}
