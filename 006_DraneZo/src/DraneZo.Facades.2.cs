/*
 * Routes every member of AssemblyResources through the Exporter singleton. Each method packs its
 * arguments into an object array, with the instance first for instance methods. It then passes
 * that array, a freshly opened resource stream and a fixed key string to Exporter. Void members
 * call hfrz. Members with a result call hfwa and cast the returned object to the declared type.
 * The static constructor makes one such call with no arguments the first time the type is used. A
 * single instance is shared through a static field that SetInstance writes and GetInstance reads.
 */
#pragma warning disable CS0436

using System;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class AssemblyResources
{
	#region Static Fields and Constants

	internal static readonly AssemblyResources.ResourceEntry[] Entries;

	#endregion

	private bool loaded;
	internal string[] ResourceNames;
	internal string BasePath;
	internal DateTime CreatedAt;
	internal DateTime ModifiedAt;
	internal ConfigData Config;
	private static AssemblyResources instance;
	internal static ValueList<string> Tokens;
	internal static ValueList<string> Tags;

	#region Static Methods

	/// <summary>
	/// Runs once, before the first access to any static member or the first instance is created. An
	/// exception thrown here surfaces as a TypeInitializationException and leaves the type
	/// unusable.
	/// </summary>
	static AssemblyResources()
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "GLFsge^W3L", null);
	}

	#endregion

	#region Methods

	/// <summary>
	/// The overloads differ only in argument count and key string. The callee receives the array
	/// exactly as built here, so the positions of this, name, assembly and flag must not change.
	/// </summary>
	internal void Execute(string name, Assembly assembly, bool flag)
	{
		object[] args = new object[4];
		args[0] = this;
		args[1] = name;
		args[2] = assembly;
		args[3] = flag;
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "kL.i-e^W2O", args);
	}

	internal void Execute(string name, Assembly assembly)
	{
		object[] args = new object[3];
		args[0] = this;
		args[1] = name;
		args[2] = assembly;
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "7+0Q4e^W2O", args);
	}

	internal static void Startup()
	{
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), "+k\"ife^W3M", null);
	}

	private static Stream OpenStream(string name, Assembly assembly)
	{
		object[] args = new object[2];
		args[0] = name;
		args[1] = assembly;
		// The explicit cast throws InvalidCastException if hfwa returns something other than a
		// Stream. A null result passes through to the caller as null.
		Stream result = (Stream)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "rR00Ce^W1b", args);
		return result;
	}

	internal void Execute(Stream stream)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = stream;
		Exporter.GetInstance().hfrz(Exporter.OpenResourceStream(), ">gh*Le^W1`", args);
	}

	internal static ConfigData LoadConfig()
	{
		// Static members with no input pass null rather than an empty array as the arguments.
		return (ConfigData)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "*7NBbe^W4&", null);
	}

	internal static ConfigData LoadDefaults()
	{
		return (ConfigData)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "s3oHFe^W4$", null);
	}

	internal bool Validate(Stream stream)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = stream;
		// Unboxing to bool throws if hfwa returns null or a non-bool, so this method never yields
		// a default false.
		bool result = (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "?IRBOe^W4!", args);
		return result;
	}

	internal static string Normalize(string text)
	{
		object[] args = new object[1];
		args[0] = text;
		string result = (string)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), ">1:sKe^W3e", args);
		return result;
	}

	internal static bool Compare(string first, string second)
	{
		object[] args = new object[2];
		args[0] = first;
		args[1] = second;
		bool result = (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "Ra]a6e^W3r", args);
		return result;
	}

	internal static bool Compare(string first, string second, string third)
	{
		object[] args = new object[3];
		args[0] = first;
		args[1] = second;
		args[2] = third;
		bool result = (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "'[tOZe^W4B", args);
		return result;
	}

	internal static bool Compare(byte[] first, byte[] second, string text)
	{
		object[] args = new object[3];
		args[0] = first;
		args[1] = second;
		args[2] = text;
		bool result = (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "gSELMELOR\"e^W44", args);
		return result;
	}

	private static Stream OpenStream(string name, Assembly assembly, bool flag)
	{
		object[] args = new object[3];
		args[0] = name;
		args[1] = assembly;
		args[2] = flag;
		Stream result = (Stream)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "3n)R+e^W49", args);
		return result;
	}

	private static string GetResourceName(string name, Assembly assembly)
	{
		object[] args = new object[2];
		args[0] = name;
		args[1] = assembly;
		string result = (string)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "9@MA<e^W3:", args);
		return result;
	}

	private static string GetAssemblyPath(Assembly assembly)
	{
		object[] args = new object[1];
		args[0] = assembly;
		string result = (string)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "o$c(9e^W3;", args);
		return result;
	}

	private static Stream GetManifestStream(Assembly assembly, string name)
	{
		object[] args = new object[2];
		args[0] = assembly;
		args[1] = name;
		Stream result = (Stream)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "WmfGFe^W3;", args);
		return result;
	}

	private static Stream OpenFile(string path)
	{
		object[] args = new object[1];
		args[0] = path;
		Stream result = (Stream)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "L\"\"N!e^W38", args);
		return result;
	}

	internal static ValueList<string> CreateList(string first, string second)
	{
		object[] args = new object[2];
		args[0] = first;
		args[1] = second;
		ValueList<string> result = (ValueList<string>)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "UXR]?e^W39", args);
		return result;
	}

	private static XmlNodeList LoadNodes(string path)
	{
		object[] args = new object[1];
		args[0] = path;
		XmlNodeList result = (XmlNodeList)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "<R]FFe^W3&", args);
		return result;
	}

	internal static bool Exists(string name)
	{
		object[] args = new object[1];
		args[0] = name;
		bool result = (bool)Exporter.GetInstance().hfwa(Exporter.OpenResourceStream(), "e^N!qe^W3'", args);
		return result;
	}

	/// <summary>
	/// Returns whatever SetInstance last stored, or null if it has never been called.
	/// </summary>
	private static AssemblyResources GetInstance()
	{
		return AssemblyResources.instance;
	}

	internal static void SetInstance(AssemblyResources value)
	{
		AssemblyResources.instance = value;
	}

	#endregion

	#region Nested Classes

	/// <summary>
	/// Immutable name and value pair. Both fields are readonly and set only by the constructor.
	/// </summary>
	internal struct ResourceEntry
	{
		#region Fields

		internal readonly string Name;
		internal readonly string Value;

		#endregion

		#region Constructors and Destructors

		internal ResourceEntry(string name, string value)
		{
			this.Name = name;
			this.Value = value;
		}

		#endregion
	}

	#endregion
}
