/*
 * Holds loader state in fields (paths, label, timestamps, config, entries). Most methods hand
 * their work to RuntimeHost.cnnl().abho or abpk, passing a string key and an object array of
 * arguments. Instance methods put this first in that array; static methods pass only their
 * parameters, or null. Methods that return a value call abpk and cast its object result to the
 * declared type. One shared instance is kept in a static field through SetInstance and
 * GetInstance.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Collections.Generic;

internal sealed class AssemblyResourceLoader
{
	/// <summary>
	/// An immutable key and value pair: both fields are set only in the constructor.
	/// </summary>
	internal struct NameValuePair
	{
		internal readonly string Key;

		internal readonly string Value;

		internal NameValuePair(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}

	private bool loaded;

	internal static bool DebugEnabled;

	internal static readonly Dictionary<string, wmk> ItemsByKey;

	internal string[] Paths;

	internal string Label;

	internal DateTime CreatedAt;

	internal DateTime ModifiedAt;

	internal pxe Config;

	internal List<wmk> Entries;

	private static AssemblyResourceLoader instance;

	internal static fem<string> DefaultNames;

	internal static fem<string> FallbackNames;

	/// <summary>
	/// readonly fixes only the array reference, so elements can still be overwritten by index.
	/// </summary>
	internal static readonly NameValuePair[] Pairs;

	public AssemblyResourceLoader()
	{
		// Entries has no initializer, so it is null here. Afterwards it holds whatever the called
		// code leaves in LoadEntries' array.
		LoadEntries(ref Entries);
	}

	static AssemblyResourceLoader()
	{
		// Runs once before the type is first used, with a null argument array.
		RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), "nQ&L`=&r>L", null);
	}

	/// <summary>
	/// This overload and the next differ only in their key and in whether flag is passed. Both send
	/// this first.
	/// </summary>
	internal void Dispatch(string name, Assembly assembly, bool flag)
	{
		RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), "oN\"gc=&r>R", new object[] { this, name, assembly, flag });
	}

	internal void Dispatch(string name, Assembly assembly)
	{
		RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), "$<C##=&r>S", new object[] { this, name, assembly });
	}

	internal static void Initialize()
	{
		RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), "#$+St=&r>Y", null);
	}

	private static Stream OpenResource(string name, Assembly assembly)
	{
		return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "nQ&L`=&r=k", new object[] { name, assembly });
	}

	internal void Dispatch(Stream stream)
	{
		RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), "F]M@9=&r=n", new object[] { this, stream });
	}

	internal static pxe GetDefaultConfig()
	{
		return (pxe)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "mT37^=&r=%", null);
	}

	internal static pxe GetActiveConfig()
	{
		return (pxe)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "1fmON=&r<t", null);
	}

	internal static pxe CreateConfig(wmk entry)
	{
		return (pxe)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "#Zjl\"=&r=!", new object[] { entry });
	}

	internal bool TryLoad(Stream stream)
	{
		// The result is unboxed to bool, so a null result throws NullReferenceException and a
		// non-bool result throws InvalidCastException.
		return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "DHB\\3=&r=+", new object[] { this, stream });
	}

	internal static string ResolvePath(string path)
	{
		return (string)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "W`N%o=&r<r", new object[] { path });
	}

	internal static bool AreEqual(string first, string second)
	{
		return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "Q<-p[=&r<m", new object[] { first, second });
	}

	internal static bool AreEqual(string first, string second, hwf setting)
	{
		return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "VH6Vk=&r=M", new object[] { first, second, setting });
	}

	internal static bool AreEqual(byte[] first, byte[] second, string name)
	{
		return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "='&6q=&r=<", new object[] { first, second, name });
	}

	private static Stream FindResource(string name, Assembly assembly, bool flag)
	{
		return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "kZ:VX=&r<4", new object[] { name, assembly, flag });
	}

	private static string GetResourceName(string name, Assembly assembly)
	{
		return (string)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "Yuae!=&r<@", new object[] { name, assembly });
	}

	private static string GetAssemblyDirectory(Assembly assembly)
	{
		return (string)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "nlJ[b=&r<B", new object[] { assembly });
	}

	private static Stream OpenManifestStream(Assembly assembly, string name)
	{
		return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "k#,&Q=&r<u", new object[] { assembly, name });
	}

	private static Stream OpenFile(string path)
	{
		return (Stream)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "pJOjb=&r=!", new object[] { path });
	}

	internal static fem<string> BuildNameList(string name, hwf setting)
	{
		return (fem<string>)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "%oQ8$=&r<l", new object[] { name, setting });
	}

	private static XmlNodeList SelectNodes(string xml)
	{
		return (XmlNodeList)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "4&SpP=&r=G", new object[] { xml });
	}

	internal static hwf ParseSetting(string value)
	{
		return (hwf)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "%T6/#=&r=3", new object[] { value });
	}

	private static bool IsValidName(string name)
	{
		return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "E)KP0=&r=/", new object[] { name });
	}

	private static bool IsKnownName(string name)
	{
		return (bool)RuntimeHost.cnnl().abpk(RuntimeHost.cnnj(), "L/LlF=&r=0", new object[] { name });
	}

	private static AssemblyResourceLoader GetInstance()
	{
		// Returns the loader passed to the last SetInstance call, or null if SetInstance was never
		// called.
		return instance;
	}

	internal static void SetInstance(AssemblyResourceLoader loader)
	{
		instance = loader;
	}

	private static void LoadEntries(ref List<wmk> entries)
	{
		// A ref parameter cannot be placed in an object array directly. The value is put in a
		// one-slot array that the called code may replace.
		object[] array = new object[1] { entries };
		try
		{
			RuntimeHost.cnnl().abho(RuntimeHost.cnnj(), "PZCXX=&r>K", array);
		}
		finally
		{
			// Copying back inside finally means entries takes array[0] even when the call throws.
			entries = (List<wmk>)array[0];
		}
	}
}
