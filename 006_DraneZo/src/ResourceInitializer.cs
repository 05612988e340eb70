/// <summary>
/// Three entry points each pass the resource stream from ResourceLoader7, a decoded name and a
/// literal string to the loader's invoker; the first is the static constructor, the second runs on
/// demand and the third is private.
/// </summary>
internal static class ResourceInitializer
{
	private static readonly System.Random random;

	static ResourceInitializer()
	{
		// The runtime runs this once, before the first access to a static member of the class.
		ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), StringDecoder2.GetString(1580984636), "#]4<lCi+(2");
	}

	internal static void InitializeSecondary()
	{
		ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), StringDecoder2.GetString(1580984645), "eST&:Ci+(2");
	}

	private static void InitializeTertiary()
	{
		ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), StringDecoder2.GetString(1580984671), "kA=sLCi+(0");
	}

	private sealed class LockPair
	{
		public object first;

		public object second;

		internal void AcquireFirstWaitSecond()
		{
			object firstLock = first;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(firstLock, ref lockTaken);
				System.Threading.Thread.Sleep(System.TimeSpan.FromSeconds(1.0));
				lock (second)
				{
				}
			}
			finally
			{
				// Exit runs only when Enter marked the lock as taken, so a failure before
				// acquisition doesn't release a lock this thread never held.
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(firstLock);
				}
			}
		}

		internal void AcquireSecondWaitFirst()
		{
			object secondLock = second;
			bool lockTaken = false;
			try
			{
				System.Threading.Monitor.Enter(secondLock, ref lockTaken);
				lock (first)
				{
				}
			}
			finally
			{
				if (lockTaken)
				{
					System.Threading.Monitor.Exit(secondLock);
				}
			}
		}
	}
}
