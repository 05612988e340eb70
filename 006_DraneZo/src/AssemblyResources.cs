/*
 * Each member body here forwards its call through the same dispatcher. It gets a helper from
 * AssemblyHost.fzfh() and a stream from AssemblyHost.fzff(), then packs the arguments into an
 * object array under a fixed string key. Instance methods put this first in that array. Calls with
 * no result go through acmn, and calls with a result go through acla, whose returned object is
 * cast to the declared type. Outside that path, the shown code assigns only two fields: instance,
 * through SetInstance, and items, through InitializeItems.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class AssemblyResources
{
	/// <summary>
	/// A key/value pair whose readonly fields are set only by its constructor, so a value cannot
	/// change after it is created.
	/// </summary>
	internal struct NamePair
	{
		internal readonly string Key;

		internal readonly string Value;

		internal NamePair(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}

	private bool loaded;

	internal static bool enabled;

	internal static readonly Dictionary<string, sdb> handlers;

	internal string[] names;

	internal string path;

	internal DateTime loadedAt;

	internal DateTime modifiedAt;

	internal yyr config;

	internal List<sdb> items;

	private static AssemblyResources instance;

	internal static zmd<string> entries;

	internal static zmd<string> secondaryEntries;

	internal static readonly NamePair[] pairs;

	/// <summary>
	/// The dispatched call receives the current items value and may swap in a new list;
	/// InitializeItems then copies that list back into this field.
	/// </summary>
	public AssemblyResources()
	{
		InitializeItems(ref items);
	}

	/// <summary>
	/// This runs once, before the type is first used. If the dispatched call throws, every later
	/// use of the type fails with a TypeInitializationException.
	/// </summary>
	static AssemblyResources()
	{
		AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "+!`0\\+<_q=", null);
	}

	internal void Initialize(string name, Assembly assembly, bool option)
	{
		// The four Initialize overloads differ only in their key and their packed arguments; this
		// one is the only one that passes option, as the fourth element.
		AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "Y9YGB+<_q<", new object[4] { this, name, assembly, option });
	}

	internal void Initialize(string name, Assembly assembly)
	{
		AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "c6O_a+<_q<", new object[3] { this, name, assembly });
	}

	internal static void Startup()
	{
		AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "*@)sZ+<_q<", null);
	}

	private static Stream OpenNamespaceStream(string namespaceName, Assembly curAssembly)
	{
		return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "PU%S'+<_q8", new object[2] { namespaceName, curAssembly });
	}

	internal void Initialize(Stream stream)
	{
		AssemblyHost.fzfh().acmn(AssemblyHost.fzff(), "_'C?T+<_q6", new object[2] { this, stream });
	}

	internal static yyr LoadSettings()
	{
		return (yyr)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "3@#q!+<_qu", null);
	}

	internal static yyr LoadDefaults()
	{
		return (yyr)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "Xs>>A+<_qt", null);
	}

	internal static yyr LoadFor(sdb source)
	{
		return (yyr)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "2'aLr+<_qr", new object[1] { source });
	}

	internal bool Validate(Stream stream)
	{
		return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "X!B#>+<_r$", new object[2] { this, stream });
	}

	internal static string Transform(string value)
	{
		return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "Bd>#Q+<_rs", new object[1] { value });
	}

	internal static bool Matches(string strA, string strB)
	{
		// If acla returns null, unboxing it to bool throws a NullReferenceException. The same
		// holds for the other bool-returning members.
		return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), ".3p5f+<_rr", new object[2] { strA, strB });
	}

	internal static bool Matches(string strA, string strB, vez schema)
	{
		return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "Y9YGB+<_s*", new object[3] { strA, strB, schema });
	}

	internal static bool Matches(byte[] first, byte[] second, string name)
	{
		return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "R3X+,+<_rL", new object[3] { first, second, name });
	}

	private static Stream OpenResource(string fileName, Assembly curAssembly, bool isSvg)
	{
		return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), ";'[J9+<_rR", new object[3] { fileName, curAssembly, isSvg });
	}

	private static string GetResourceName(string fileName, Assembly curAssembly)
	{
		return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "oHYb2+<_rW", new object[2] { fileName, curAssembly });
	}

	private static string GetAssemblyPrefix(Assembly curAssembly)
	{
		return (string)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "@3d0I+<_rV", new object[1] { curAssembly });
	}

	private static Stream OpenManifestStream(Assembly curAssembly, string fileName)
	{
		return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "[3R(H+<_rV", new object[2] { curAssembly, fileName });
	}

	private static Stream OpenStream(string fileName)
	{
		return (Stream)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "H6agb+<_rU", new object[1] { fileName });
	}

	internal static zmd<string> GetEntries(string name, vez schema)
	{
		return (zmd<string>)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "7O0<.+<_r\\", new object[2] { name, schema });
	}

	private static XmlNodeList ParseFontInfo(string fontInfo)
	{
		return (XmlNodeList)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "QmX4.+<_pO", new object[1] { fontInfo });
	}

	internal static vez GetSchema(string name)
	{
		return (vez)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "E@3(\\+<_pV", new object[1] { name });
	}

	private static bool IsFontInfoValid(string fontInfo)
	{
		return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "5:7d*+<_pZ", new object[1] { fontInfo });
	}

	private static bool IsStretchValid(string stretch)
	{
		return (bool)AssemblyHost.fzfh().acla(AssemblyHost.fzff(), "kpIf*+<_pY", new object[1] { stretch });
	}

	/// <summary>
	/// These accessors read and write the shared static field with no synchronization, so the last
	/// SetInstance call wins.
	/// </summary>
	private static AssemblyResources GetInstance()
	{
		return instance;
	}

	internal static void SetInstance(AssemblyResources value)
	{
		instance = value;
	}

	/// <summary>
	/// The list travels in args[0] so the dispatched call can replace it; the finally block writes
	/// the slot back even when the call throws. If the call fails before touching the slot, the
	/// caller keeps its original list.
	/// </summary>
	private static void InitializeItems(ref List<sdb> list)
	{
		object[] args = new object[1] { list };
		InvocationHelper helper = AssemblyHost.fzfh();
		Stream stream = AssemblyHost.fzff();
		try
		{
			helper.acmn(stream, "O<c/#+<_pK", args);
		}
		finally
		{
			// A null in the slot passes through the cast. Any other type that is not a List<sdb>
			// throws an InvalidCastException here, and that replaces any exception already in
			// flight.
			list = (List<sdb>)args[0];
		}
	}
}
