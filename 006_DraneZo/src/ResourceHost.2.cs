/*
 * Serves an embedded resource as a lazily built stream and hands out ResourceCodec objects over
 * one shared gb engine. The first GetInstance call creates the engine and runs Initialize, which
 * passes the stream and a new codec to the engine's aeix.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

internal static class ResourceHost
{
	private static gb engine;

	/// <summary>
	/// Each thread builds and keeps its own stream on first use.
	/// </summary>
	[ThreadStatic]
	private static Stream resourceStream;

	// Placeholder: supply the resource decoding key.
	private static readonly byte[] ResourceKey = new byte[128];

	public static string GetResourceName()
	{
		return StringTable3.evnc(561408241);
	}

	public static Stream GetResourceStream()
	{
		if (resourceStream == null)
		{
			resourceStream = ed.abwk(typeof(ResourceHost).Assembly.GetManifestResourceStream("aa3f9c7bcfbb4a4f672305a73ea80ebb"), ResourceKey, GetResourceName());
		}
		return resourceStream;
	}

	internal static void Initialize(ResourceCodec codec)
	{
		object[] parameters = new object[1] { codec };
		GetInstance().aeix(GetResourceStream(), "f3_cg>$G*2", parameters);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public static ResourceCodec GetInstance()
	{
		bool flag = false;
		if (engine == null)
		{
			engine = new gb();
			flag = true;
		}
		ResourceCodec codec = new ResourceCodec(engine);
		// Initialize calls GetInstance again on the same thread; engine is set by then, so the
		// nested call returns without repeating setup, and the synchronized lock lets the same
		// thread re-enter.
		if (flag)
		{
			Initialize(codec);
		}
		return codec;
	}
}
