// Stand-in for the Android in-app billing plug-in (a billing service that can't be reached here):
// every purchase answers unpaid; it keeps the skus asked and sets nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.android.iab
{
	public class AndroidIAB : MonoBehaviour
	{
		public readonly List<string> Asked = new List<string> ();

		public void Purchase (string sku)
		{
			Console.WriteLine ("purchase refused: " + sku + " (no billing here, unpaid)");
			Asked.Add (sku);
		}
	}
}
