/*
 * Every member forwards its work to the invoker from ResourceLoader3. Each call opens a resource
 * stream and passes a fixed key string with an argument array, using hfiv when there is no result
 * and hfpt when an object result is cast back to the declared return type. Instance members put
 * this first in the array so the invoked code can read and change the loader's fields. The static
 * constructor, the instance constructor and Bootstrap go through the same path. One shared loader
 * is held in a static field, reached through GetInstance and SetInstance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader
{
	public ResourceLoader()
	{
		// isInitialized, Settings and Entries are filled by reference through InitializeFields,
		// not assigned here.
		ResourceLoader.InitializeFields(ref this.isInitialized, ref this.Settings, ref this.Entries);
	}

	static ResourceLoader()
	{
		// Takes no arguments and runs once, before the type is first used.
		ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), "rdB0BH@'mC", null);
	}

	internal void Load(string name, Assembly assembly, bool strict)
	{
		// The invoked code receives the arguments in the order this, name, assembly, strict; the
		// same order must be kept whenever the parameters change.
		ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), "Y'k\\GH@'m6", new object[]
		{
			this,
			name,
			assembly,
			strict
		});
	}

	internal void Load(string name, Assembly assembly)
	{
		ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), ";13h?H@'m5", new object[]
		{
			this,
			name,
			assembly
		});
	}

	internal static void Bootstrap()
	{
		ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), "!.B6CH@'m6", null);
	}

	private static Stream OpenResource(string name, Assembly assembly)
	{
		// hfpt returns object, so a result of any other type fails this cast with
		// InvalidCastException.
		return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "iI-*%H@'lD", new object[]
		{
			name,
			assembly
		});
	}

	internal void Load(Stream stream)
	{
		ResourceLoader3.GetInvoker().hfiv(ResourceLoader3.OpenResourceStream(), "[!d=MH@'lI", new object[]
		{
			this,
			stream
		});
	}

	internal static ResourceSettings GetSettings()
	{
		return (ResourceSettings)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "Cjg\\ZH@'nR", null);
	}

	internal static ResourceSettings GetDefaults()
	{
		return (ResourceSettings)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "aF/GaH@'nU", null);
	}

	internal static ResourceSettings CreateSettings(ResourceEntry2 entry)
	{
		return (ResourceSettings)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "$@R;MH@'nW", new object[]
		{
			entry
		});
	}

	internal bool Verify(Stream stream)
	{
		// Unboxing to bool throws if hfpt returns null or a value that is not a bool; the other
		// bool-returning members behave the same way.
		return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "'7G7VH@'nI", new object[]
		{
			this,
			stream
		});
	}

	internal static string Reveal(string text)
	{
		return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "p3h=:H@'n=", new object[]
		{
			text
		});
	}

	/// <summary>
	/// This overload and the two below each send their own key and their own argument count, so
	/// adding a parameter needs a matching change on the invoked side.
	/// </summary>
	internal static bool Matches(string first, string second)
	{
		return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "[s<@LH@'mp", new object[]
		{
			first,
			second
		});
	}

	internal static bool Matches(string first, string second, ResourceOptions options)
	{
		return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "i-9WtH@'m^", new object[]
		{
			first,
			second,
			options
		});
	}

	internal static bool Matches(byte[] sig1, byte[] sig2, string substring)
	{
		return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "K6VclH@'mY", new object[]
		{
			sig1,
			sig2,
			substring
		});
	}

	private static Stream OpenResource(string name, Assembly assembly, bool strict)
	{
		return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "i-9WtH@'mE", new object[]
		{
			name,
			assembly,
			strict
		});
	}

	private static string ResolveResourceName(string name, Assembly assembly)
	{
		return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "]6J^OH@'mL", new object[]
		{
			name,
			assembly
		});
	}

	private static string GetAssemblyText(Assembly assembly)
	{
		return (string)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "&9rSNH@'mK", new object[]
		{
			assembly
		});
	}

	private static Stream OpenAssemblyResource(Assembly assembly, string fileName)
	{
		return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "XE],@H@'mK", new object[]
		{
			assembly,
			fileName
		});
	}

	private static Stream OpenNamedStream(string fileName)
	{
		return (Stream)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "V0IB9H@'m>", new object[]
		{
			fileName
		});
	}

	internal static ValueSet<string> GetValues(string text, ResourceOptions options)
	{
		return (ValueSet<string>)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "4*Z.$H@'m@", new object[]
		{
			text,
			options
		});
	}

	private static XmlNodeList SelectNodes(string xml)
	{
		return (XmlNodeList)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "N-K_uH@'m2", new object[]
		{
			xml
		});
	}

	internal static ResourceOptions GetOptions(string value)
	{
		return (ResourceOptions)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "_0C?UH@'m1", new object[]
		{
			value
		});
	}

	private static bool ValidateXml(string xml)
	{
		return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "13e1pH@'m'", new object[]
		{
			xml
		});
	}

	private static bool ValidateXmlContent(string xml)
	{
		return (bool)ResourceLoader3.GetInvoker().hfpt(ResourceLoader3.OpenResourceStream(), "k'29%H@'m)", new object[]
		{
			xml
		});
	}

	private static ResourceLoader GetInstance()
	{
		return ResourceLoader.instance;
	}

	/// <summary>
	/// Replaces the one static instance, so every later GetInstance caller sees the new value.
	/// </summary>
	internal static void SetInstance(ResourceLoader value)
	{
		ResourceLoader.instance = value;
	}

	/// <summary>
	/// Boxes the three values into an array so the invoked code can replace them. The finally block
	/// copies the array back into the ref parameters even when hfiv throws. For example, if the
	/// call stores true in slot 0, initialized becomes true.
	/// </summary>
	private static void InitializeFields(ref bool initialized, ref ResourceSettings settings, ref List<ResourceEntry2> entries)
	{
		object[] args = new object[]
		{
			initialized,
			settings,
			entries
		};
		NativeInvoker invoker = ResourceLoader3.GetInvoker();
		Stream stream = ResourceLoader3.OpenResourceStream();
		try
		{
			invoker.hfiv(stream, "aaJPbH@'mD", args);
		}
		finally
		{
			// A null in slot 0 would throw while unboxing to bool, and that exception would
			// replace any exception thrown by hfiv.
			initialized = (bool)args[0];
			settings = (ResourceSettings)args[1];
			entries = (List<ResourceEntry2>)args[2];
		}
	}

	private bool isInitialized;

	internal static bool IsLoaded;

	internal static readonly Dictionary<string, ResourceEntry2> EntryMap;

	internal string[] Names;

	internal string Identifier;

	internal DateTime StartDate;

	internal DateTime EndDate;

	internal ResourceSettings Settings;

	internal List<ResourceEntry2> Entries;

	private static ResourceLoader instance;

	internal static ValueSet<string> PrimaryValues;

	internal static ValueSet<string> SecondaryValues;

	internal static readonly ResourceLoader.KeyPair[] Pairs;

	/// <summary>
	/// Immutable pair of strings, the element type of the static Pairs table.
	/// </summary>
	internal struct KeyPair
	{
		internal KeyPair(string key, string value)
		{
			this.Key = key;
			this.Value = value;
		}

		internal readonly string Key;

		internal readonly string Value;
	}
}
