/*
 * Opens a manifest resource through fe.actn and caches the stream per thread. GetInstance wraps
 * one shared dj state in a fresh ResourceInvoker on each call and runs InvokeInitialize only on
 * the call that creates that state.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;

internal static class EmbeddedResourceLoader
{
	// Placeholder key.
	private static readonly byte[] ResourceKey = new byte[128];

	private static dj state;

	[ThreadStatic]
	private static Stream resourceStream;

	public static string GetResourceName()
	{
		return StringTable.agcb(1671163383);
	}

	public static Stream GetResourceStream()
	{
		if (resourceStream == null)
		{
			resourceStream = fe.actn(typeof(EmbeddedResourceLoader).Assembly.GetManifestResourceStream("028c312dad6c40e93a63f13f6fed4bb1"), ResourceKey, GetResourceName());
		}
		return resourceStream;
	}

	internal static void InvokeInitialize(ResourceInvoker invoker)
	{
		object[] args = new object[1] { invoker };
		GetInstance().hdke(GetResourceStream(), "gNn-iIsufo", args);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static ResourceInvoker GetInstance()
	{
		bool created = false;
		if (state == null)
		{
			state = new dj();
			created = true;
		}
		ResourceInvoker invoker = new ResourceInvoker(state);
		if (created)
		{
			// The nested GetInstance call made by InvokeInitialize finds state already set and
			// does not initialize again; the synchronized lock is reentrant for the same thread.
			InvokeInitialize(invoker);
		}
		return invoker;
	}
}
