/// <summary>
/// Caps concurrent work per protocol-and-host key, using a process-wide counter table guarded by
/// one monitor. Acquire blocks until the key's count is below the limit and then increments it.
/// Release decrements the count and wakes every waiter, so each Acquire needs one matching Release
/// for the same key.
/// </summary>
internal static class HostConnectionLimiter
{
	private static readonly object syncRoot = new object();

	/// <summary>
	/// Keys compare case-insensitively, and a key has an entry only while its count is above zero.
	/// </summary>
	private static readonly System.Collections.Generic.Dictionary<string, int> activeCounts = new System.Collections.Generic.Dictionary<string, int>(System.StringComparer.OrdinalIgnoreCase);

	public static string BuildHostKey(Url url)
	{
		return url.Protocol + StringDecoder2.GetString(1580385071) + url.Host;
	}

	public static void Acquire(string key, int limit, System.Threading.CancellationToken ct)
	{
		object obj = syncRoot;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			int count;
			// A missing key leaves count at 0. Monitor.Wait gives up the lock and wakes on
			// PulseAll or after 50 ms, after which the loop re-checks. For example, with limit 2
			// and two holders, a caller waits until a Release drops the count to 1.
			while (activeCounts.TryGetValue(key, out count) && count >= limit)
			{
				ct.ThrowIfCancellationRequested();
				System.Threading.Monitor.Wait(syncRoot, 50);
			}
			ct.ThrowIfCancellationRequested();
			activeCounts[key] = count + 1;
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(obj);
			}
		}
	}

	public static void Release(string key)
	{
		object obj = syncRoot;
		bool lockTaken = false;
		try
		{
			System.Threading.Monitor.Enter(obj, ref lockTaken);
			// Throws KeyNotFoundException if the key has no entry.
			int num = activeCounts[key] - 1;
			if (num == 0)
			{
				activeCounts.Remove(key);
			}
			else
			{
				activeCounts[key] = num;
			}
			System.Threading.Monitor.PulseAll(syncRoot);
		}
		finally
		{
			if (lockTaken)
			{
				System.Threading.Monitor.Exit(obj);
			}
		}
	}
}
