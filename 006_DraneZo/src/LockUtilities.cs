/// <summary>
/// Holds two lock objects that two methods take in opposite orders. The first method holds
/// FirstLock for one second before it takes SecondLock.
/// </summary>
internal static class LockUtilities {
	private sealed class LockPair
	{
		public object FirstLock;

		public object SecondLock;

		internal void TryLockFirst()
		{
			lock (FirstLock)
			{
				global::System.Threading.Thread.Sleep(global::System.TimeSpan.FromSeconds(1.0));
				lock (SecondLock)
				{
					return;
				}
			}
		}

		internal void TryLockSecond()
		{
			lock (SecondLock)
			{
				lock (FirstLock)
				{
					return;
				}
			}
		}
	}
}
