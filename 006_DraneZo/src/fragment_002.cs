/*
 * Groups several small helpers. BindingBuilder fills cjyv with one wla for each item of
 * cjyt.grnt() and requires every item to be a phc. TypedSlot exposes an owner, an index and a
 * target through getters, plus a fixed caption. SequenceExtensions compares yez sequences element
 * by element and trims whitespace from yez<char> values. EmbeddedAssetLoader forwards almost every
 * member to ResourceHost, passing the host's resource stream, a fixed key string and the arguments
 * packed into an object array. Results from adwz are cast back to each method's return type, and
 * the current loader lives in a static field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class BindingBuilder : hwq
{
	protected override void CreateBindings()
	{
		// The array is sized from grnt().Count, and grnt() is called again on every loop test and
		// every index.
		cjyv = new aaxg[cjyt.grnt().Count];
		for (int i = 0; i < cjyt.grnt().Count; i++)
		{
			phc item = cjyt.grnt()[i] as phc;
			if (item == null)
			{
				// Any item that is not a phc stops the build with zgp, and the message is
				// formatted with cjyt.grnq().
				throw new zgp(string.Format(StringTable3.evnc(561374960), cjyt.grnq()));
			}
			cjyv[i] = new wla(item, cjyt);
		}
	}
}

internal sealed class TypedSlot : gkc
{
	private mcc owner;

	private ushort index;

	private zgu target;

	public mcc GetOwner()
	{
		return owner;
	}

	public zgu GetTarget()
	{
		return target;
	}

	public ushort GetIndex()
	{
		return index;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetCaption()
	{
		return StringTable3.evnc(561376858);
	}
}

internal static class SequenceExtensions
{
	public static bool SequenceEquals<T>(this yez<T> first, yez<T> second) where T : IEquatable<T>
	{
		int firstLength = first.ggnv();
		int secondLength = second.ggnv();
		// Different lengths fail at once, so element Equals only runs for sequences of equal
		// length. Two empty sequences are equal.
		if (firstLength != secondLength)
		{
			return false;
		}
		for (int i = 0; i < firstLength; i++)
		{
			if (!first[i].Equals(second[i]))
			{
				return false;
			}
		}
		return true;
	}

	public static yez<char> TrimWhitespace(this yez<char> value)
	{
		// Leading whitespace is removed first, then trailing, and both steps use
		// char.IsWhiteSpace.
		return value.TrimLeadingWhitespace().TrimTrailingWhitespace();
	}

	public static yez<char> TrimLeadingWhitespace(this yez<char> value)
	{
		int index;
		// index stops at the first non-whitespace char or at the length. For "  ab" it ends at 2.
		for (index = 0; index < value.ggnv() && char.IsWhiteSpace(value[index]); index++)
		{
		}
		return value.ggnx(index);
	}

	public static yez<char> TrimTrailingWhitespace(this yez<char> value)
	{
		int index;
		// Scans back from the end. For "ab  " index stops at 1, so ggnx gets (0, 2). An empty or
		// all-whitespace value gives (0, 0).
		for (index = value.ggnv() - 1; index >= 0 && char.IsWhiteSpace(value[index]); index--)
		{
		}
		return value.ggnx(0, index + 1);
	}
}

internal sealed class EmbeddedAssetLoader
{
	private bool prepared;

	internal static bool isLoaded;

	internal static readonly Dictionary<string, Source> entriesByName;

	internal string[] names;

	internal string sourcePath;

	internal DateTime createdAt;

	internal DateTime modifiedAt;

	internal mtq settings;

	private static EmbeddedAssetLoader current;

	internal static ojb<string> searchPaths;

	internal static ojb<string> fallbackPaths;

	private static ojb<string> pendingPaths;

	internal static readonly ResourceEntry[] knownEntries;

	static EmbeddedAssetLoader()
	{
		// The static constructor makes one host call with no arguments before any member of the
		// class is used.
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "/mhjh>$G+9", null);
	}

	internal void Load(string name, Assembly assembly, bool flag)
	{
		// Instance members pass this as the first array element so that the host receives the
		// loader itself.
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "l<de%>$G+-", new object[4] { this, name, assembly, flag });
	}

	internal void Load(string name, Assembly assembly)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "(ggNR>$G+1", new object[3] { this, name, assembly });
	}

	internal static void Preload()
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "4C;?!>$G+-", null);
	}

	private static Stream OpenResource(string name, Assembly assembly)
	{
		// adwz returns object, so a result of another type makes this cast throw.
		return (Stream)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "?=$lB>$G*B", new object[2] { name, assembly });
	}

	internal void Load(Stream stream)
	{
		ResourceHost.GetInstance().aeix(ResourceHost.GetResourceStream(), "CL17O>$G*D", new object[2] { this, stream });
	}

	internal static mtq GetSettings()
	{
		return (mtq)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "UL%22>$G)_", null);
	}

	internal static mtq GetDefaults()
	{
		return (mtq)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "1gXEm>$G)a", null);
	}

	internal bool IsValidStream(Stream stream)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "M-aFm>$G)d", new object[2] { this, stream });
	}

	internal static string ReadText(string name)
	{
		return (string)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "P[7U#>$G)S", new object[1] { name });
	}

	internal static bool AreEqual(string first, string second)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "e6ZBc>$G)V", new object[2] { first, second });
	}

	internal static bool AreEqual(string first, string second, xfv record)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "@pWDG>$G+X", new object[3] { first, second, record });
	}

	internal static bool AreEqual(byte[] first, byte[] second, string name)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "rE``7>$G+Q", new object[3] { first, second, name });
	}

	private static Stream OpenResource(string name, Assembly assembly, bool flag)
	{
		return (Stream)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "\"^YG>>$G+K", new object[3] { name, assembly, flag });
	}

	private static string ResolveResourceName(string name, Assembly assembly)
	{
		return (string)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "k[%M\">$G,+", new object[2] { name, assembly });
	}

	private static string GetAssemblyPrefix(Assembly assembly)
	{
		return (string)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "F^A<Y>$G,*", new object[1] { assembly });
	}

	private static Stream GetManifestStream(Assembly assembly, string name)
	{
		return (Stream)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), ".:-7b>$G,*", new object[2] { assembly, name });
	}

	private static Stream OpenPath(string name)
	{
		return (Stream)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), ")I?ZS>$G,-", new object[1] { name });
	}

	internal static ojb<string> GetPathList(string name, xfv record)
	{
		return (ojb<string>)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "(1(6O>$G,,", new object[2] { name, record });
	}

	private static XmlNodeList SelectNodes(string name)
	{
		return (XmlNodeList)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "87#P,>$G+q", new object[1] { name });
	}

	internal static xfv LoadRecord(string name)
	{
		return (xfv)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "iEfbp>$G+t", new object[1] { name });
	}

	private static bool IsSupported(string name)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "%piLH>$G+e", new object[1] { name });
	}

	private static bool Exists(string name)
	{
		return (bool)ResourceHost.GetInstance().adwz(ResourceHost.GetResourceStream(), "?!^cA>$G+g", new object[1] { name });
	}

	/// <summary>
	/// GetCurrent and SetCurrent touch only the static field, with no host call and no locking.
	/// </summary>
	internal static EmbeddedAssetLoader GetCurrent()
	{
		return current;
	}

	internal static void SetCurrent(EmbeddedAssetLoader loader)
	{
		current = loader;
	}

	/// <summary>
	/// Pairs a name with a location, and both are fixed at construction.
	/// </summary>
	internal struct ResourceEntry
	{
		internal readonly string Name;

		internal readonly string Location;

		internal ResourceEntry(string name, string location)
		{
			Name = name;
			Location = location;
		}
	}
}
