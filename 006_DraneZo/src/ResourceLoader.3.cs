/*
 * Holds resource-loading state, a module list, shared string lists and a current instance, while
 * every method's work is done by the shared ResourceLoader3 invoker. Each method packs its
 * arguments, this first for instance methods, into an object array and passes it with a fixed key
 * string and the stream from ResourceLoader3.GetResourceStream; aeto serves calls with no result
 * and aeov calls whose object result is cast back to the declared return type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader
{
	/// <summary>
	/// Immutable key and value pair; both fields are set only by the constructor.
	/// </summary>
	internal struct NameValue
	{
		internal readonly string Key;

		internal readonly string Value;

		internal NameValue(string typeSignature, string indexName)
		{
			Key = typeSignature;
			Value = indexName;
		}
	}

	internal static readonly NameValue[] Pairs;

	private bool saved;

	private static ResourceLoader current;

	internal static bool IsEnabled;

	internal static readonly Dictionary<string, Module> ItemsByName;

	internal string[] Names;

	internal string Path;

	internal DateTime Created;

	internal DateTime Modified;

	internal ModuleInfo Info;

	internal List<Module> Modules;

	internal static tms<string> Primary;

	internal static tms<string> Secondary;

	/// <summary>
	/// Runs once before the first use of any static member; if the invoker throws here, every later
	/// use of the type fails with TypeInitializationException.
	/// </summary>
	static ResourceLoader()
	{
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "9oP$jMMm;-", null);
	}

	/// <summary>
	/// Modules is filled through InitializeList, whose by-ref result replaces the field.
	/// </summary>
	public ResourceLoader()
	{
		InitializeList(ref Modules);
	}

	/// <summary>
	/// The three Save overloads go to different keys; only this one passes the streaming flag, and
	/// the Stream overload passes no name or assembly.
	/// </summary>
	internal void Save(string value, Assembly assembly, bool streaming)
	{
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "SW&MeMMm;/", new object[] { this, value, assembly, streaming });
	}

	internal void Save(string value, Assembly assembly)
	{
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "r/?SoMMm;/", new object[] { this, value, assembly });
	}

	internal static void Initialize()
	{
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), ":Q16lMMm;0", null);
	}

	private static Stream GetStream(string fontName, Assembly assembly)
	{
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "qM^AmMMm8k", new object[] { fontName, assembly });
	}

	internal void Save(Stream stream)
	{
		ResourceLoader3.GetInstance().aeto(ResourceLoader3.GetResourceStream(), "-]F\"DMMm8m", new object[] { this, stream });
	}

	/// <summary>
	/// aeov returns object, so a result of another type throws InvalidCastException at this cast
	/// rather than inside the invoker.
	/// </summary>
	internal static ModuleInfo LoadInfo()
	{
		return (ModuleInfo)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "NJrgUMMm9]", null);
	}

	internal static ModuleInfo LoadDefaults()
	{
		return (ModuleInfo)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "reueqMMm9`", null);
	}

	internal static ModuleInfo LoadItem(Module category)
	{
		return (ModuleInfo)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "1lmTTMMm:,", new object[] { category });
	}

	/// <summary>
	/// Unboxing to bool means a null result throws NullReferenceException instead of reading as
	/// false; the same holds for each Compare overload, IsKnown and IsListed.
	/// </summary>
	internal bool Verify(Stream stream)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "UQ1:mMMm:s", new object[] { this, stream });
	}

	internal static string Decode(string fontName)
	{
		return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "C6\"74MMm;/", new object[] { fontName });
	}

	internal static bool Compare(string name1, string name2)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "DN9[8MMm9$", new object[] { name1, name2 });
	}

	internal static bool Compare(string fontName, string pdfFontName, ydi psMode)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "fT(oMMMm91", new object[] { fontName, pdfFontName, psMode });
	}

	internal static bool Compare(byte[] fontData, byte[] data, string postScriptName)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "H]F&EMMm9=", new object[] { fontData, data, postScriptName });
	}

	private static Stream GetStream(string fileName, Assembly assembly, bool streaming)
	{
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "DN9[8MMm9L", new object[] { fileName, assembly, streaming });
	}

	private static string GetResourceName(string fontName, Assembly assembly)
	{
		return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "FcME?MMm9`", new object[] { fontName, assembly });
	}

	private static string GetAssemblyKey(Assembly currentAsm)
	{
		return (string)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ":QCBnMMm9\\", new object[] { currentAsm });
	}

	private static Stream GetManifestStream(Assembly asm, string fontName)
	{
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "SW8YgMMm9h", new object[] { asm, fontName });
	}

	private static Stream GetFileStream(string fileName)
	{
		return (Stream)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "(64?5MMm:-", new object[] { fileName });
	}

	internal static tms<string> LoadList(string name, ydi psMode)
	{
		return (tms<string>)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "-B=%EMMm9u", new object[] { name, psMode });
	}

	private static XmlNodeList SelectNodes(string index)
	{
		return (XmlNodeList)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "q2UDnMMm:0", new object[] { index });
	}

	internal static ydi LoadManifest(string name)
	{
		return (ydi)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "P`C]^MMm:2", new object[] { name });
	}

	private static bool IsKnown(string indexName)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), ",E@_BMMm:6", new object[] { indexName });
	}

	private static bool IsListed(string name)
	{
		return (bool)ResourceLoader3.GetInstance().aeov(ResourceLoader3.GetResourceStream(), "m>['aMMm:K", new object[] { name });
	}

	/// <summary>
	/// current is one static slot shared by every caller; SetCurrent replaces it outright, and
	/// GetCurrent returns null until something is set.
	/// </summary>
	private static ResourceLoader GetCurrent()
	{
		return current;
	}

	internal static void SetCurrent(ResourceLoader value)
	{
		current = value;
	}

	/// <summary>
	/// Mirrors a ref parameter across the boxed call: value goes in as args[0], and whatever the
	/// invoker leaves there is read back. The finally block copies it back even when the invoker
	/// throws, before the exception continues; a non-List left in the slot makes the cast throw
	/// InvalidCastException.
	/// </summary>
	private static void InitializeList(ref List<Module> value)
	{
		object[] args = new object[] { value };
		ResourceInvoker invoker = ResourceLoader3.GetInstance();
		Stream stream = ResourceLoader3.GetResourceStream();
		try
		{
			invoker.aeto(stream, "ZAaa%MMm;-", args);
		}
		finally
		{
			value = (List<Module>)args[0];
		}
	}
}
