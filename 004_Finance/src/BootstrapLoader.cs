/*
 * Lazily creates one shared ValueTable and hands out a new DelegateCache over it on each
 * GetSession call. The call that creates the table also runs InvokeInitializer, which passes a
 * cache and a per-thread stream to cml. StreamCrypto.eaw builds that stream from an embedded
 * manifest resource.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class BootstrapLoader
{
	private static ValueTable sessionTable;

	/// <summary>
	/// ThreadStatic, so each thread builds and keeps its own stream on first use instead of sharing
	/// one position across threads.
	/// </summary>
	[ThreadStatic]
	private static Stream manifestStream;

	public static string GetResourceName()
	{
		return StringTable2.fmp(1901582200);
	}

	public static Stream GetManifestStream()
	{
		if (manifestStream == null)
		{
			manifestStream = StreamCrypto.eaw(typeof(BootstrapLoader).Assembly.GetManifestResourceStream("a560210357734fd49b4ac24223f538d8"), new byte[] { 0x00 /* RESOURCE_KEY_PLACEHOLDER */ }, GetResourceName());
		}
		return manifestStream;
	}

	internal static void InvokeInitializer(DelegateCache cache)
	{
		object[] array = new object[1] { cache };
		GetSession().cml(GetManifestStream(), "ou\"S]`lH$9", array);
	}

	/// <summary>
	/// Synchronized locks the null check and creation of sessionTable, so only one table is made.
	/// The lock is reentrant, and sessionTable is assigned before InvokeInitializer runs. The
	/// nested GetSession call from inside it therefore sees a non-null table and does not
	/// initialize again.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public static DelegateCache GetSession()
	{
		bool created = false;
		if (sessionTable == null)
		{
			sessionTable = new ValueTable();
			created = true;
		}
		DelegateCache cache = new DelegateCache(sessionTable);
		if (created)
		{
			InvokeInitializer(cache);
		}
		return cache;
	}
}
