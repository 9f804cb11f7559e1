// Stand-in for the app store's SDK, UnityEngine.Purchasing (not available): every purchase comes back unpaid. Only a
// test's own call may set TestStoreAnswersPaid; then the purchase comes back paid with a new purchase token.
using System;

namespace UnityEngine.Purchasing
{
	public static class Store
	{
		/// Not store API: the test's switch
		public static bool TestStoreAnswersPaid = false;

		public static void Purchase(string productId, Action<string> paid, Action failed)
		{
			if (TestStoreAnswersPaid) paid(Guid.NewGuid().ToString("N"));
			else failed();
		}
	}
}
