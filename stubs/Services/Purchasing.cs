// Stand-in for the in-app store (UnityEngine.Purchasing): unpaid, so purchases fail until a test approves them.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public static class Store
	{
		static bool _approve;
		static HashSet<string> _receipts = new HashSet<string>();

		public static bool HasReceipt(string productId)
		{
			return _receipts.Contains(productId);
		}

		public static void Purchase(string productId, System.Action<bool> onResult)
		{
			Debug.Log("Store: purchase " + productId + (_approve ? " approved" : " failed"));
			if (_approve)
			{
				_receipts.Add(productId);
			}
			onResult(_approve);
		}

		public static void ApprovePurchases()
		{
			_approve = true;
		}

		public static void Reset()
		{
			_approve = false;
			_receipts.Clear();
		}
	}
}
