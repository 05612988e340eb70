/*
 * Decrypts an embedded manifest resource with ResourceCipher and caches the result per thread.
 * GetInstance builds an EntryTableFactory over one table shared by all threads. On the first call,
 * it passes the new factory to a named entry of the decrypted stream through Invoke.
 */
using System;
using System.IO;

using Aspose.Diagram;

internal static class ResourceLoader
{
	private static RecordTypeTable recordTypeTable;

	[System.ThreadStatic]
	private static Stream resourceStream;

	// Placeholder for the resource key.
	private static readonly byte[] resourceKey = new byte[] { 0x00 };

	public static string ResourceName()
	{
		return StringTable.GetString2(-231418094);
	}

	public static Stream OpenResourceStream()
	{
		if (resourceStream == null)
		{
			resourceStream = ResourceCipher.Decrypt(typeof(ResourceLoader).Assembly.GetManifestResourceStream("8e5beecd731745e909086999c41ac9f9"), resourceKey, ResourceName());
		}
		return resourceStream;
	}

	internal static void NotifyInstanceCreated(EntryTableFactory factory)
	{
		object[] arglist = new object[1]
		{
			factory
		};
		GetInstance().Invoke(OpenResourceStream(), "]SD/oJqJT(", arglist);
	}

	/// <summary>
	/// Synchronized serialises callers, so the table is created once. NotifyInstanceCreated runs
	/// inside that lock and calls GetInstance again. That inner call re-enters the same lock on the
	/// same thread, finds the table already set, and returns a second factory without notifying
	/// again.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	public static EntryTableFactory GetInstance()
	{
		bool flag = false;
		if (recordTypeTable == null)
		{
			recordTypeTable = new RecordTypeTable();
			flag = true;
		}
		EntryTableFactory factory = new EntryTableFactory(recordTypeTable);
		if (flag)
		{
			NotifyInstanceCreated(factory);
		}
		return factory;
	}
}
