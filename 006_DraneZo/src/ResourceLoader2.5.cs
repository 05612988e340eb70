/*
 * Most methods forward their work to one shared handle from EmbeddedResources. Each one packs its
 * receiver, for instance methods, and its arguments into an object array. It passes that array, a
 * fixed identifier string and the embedded resource stream either to adel, when nothing comes
 * back, or to adjr, whose result is cast to the declared return type. The static constructor makes
 * one such call, and the instance constructor fills descriptors through InitializeDescriptors.
 * GetInstance and SetInstance are the only members that keep state in this class without calling
 * the handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

internal sealed class ResourceLoader2
{
	/// <summary>
	/// Immutable key and value pair; both fields are set once by the constructor.
	/// </summary>
	internal struct Entry
	{
		internal readonly string Key;

		internal readonly string Value;

		internal Entry(string A_0, string A_1)
		{
			Key = A_0;
			Value = A_1;
		}
	}

	private bool loaded;

	internal static bool isInitialized;

	internal static readonly Dictionary<string, fbw> descriptorsByName;

	/// <summary>
	/// Internal instance fields, readable and writable by any code in the assembly.
	/// </summary>
	internal string[] names;

	internal string path;

	internal DateTime createdTime;

	internal DateTime modifiedTime;

	internal qud settings;

	internal List<fbw> descriptors;

	private static ResourceLoader2 instance;

	internal static se<string> requiredNames;

	internal static se<string> optionalNames;

	internal static readonly ResourceLoader2.Entry[] entries;

	public ResourceLoader2()
	{
		// descriptors is passed by reference, so whatever list the call produces ends up in this
		// field.
		InitializeDescriptors(ref descriptors);
	}

	static ResourceLoader2()
	{
		// Runs before the first instance is created or any static member is used, passing no
		// argument array.
		EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "p?(DpjlGUJ", null);
	}

	internal void Load(string A_0, Assembly A_1, bool A_2)
	{
		// Argument arrays put the receiver first and the parameters after it in declaration order;
		// value types such as the bool are boxed.
		object[] array = new object[4] { this, A_0, A_1, A_2 };
		EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "L?@OUjlGUG", array);
	}

	internal void Load(string A_0, Assembly A_1)
	{
		object[] array = new object[3] { this, A_0, A_1 };
		EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "-g'IKjlGUG", array);
	}

	internal static void Reset()
	{
		EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "o]G2njlGUG", null);
	}

	private static Stream OpenResource(string A_0, Assembly A_1)
	{
		object[] obj = new object[2] { A_0, A_1 };
		// adjr returns object, so each result is cast to the declared type; a result of another
		// type throws InvalidCastException.
		return (Stream)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), ".H][MjlGTc", obj);
	}

	internal void Load(Stream A_0)
	{
		object[] array = new object[2] { this, A_0 };
		EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "*9Q;@jlGTa", array);
	}

	internal static qud GetDescriptor()
	{
		return (qud)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "eE5fNjlGSk", null);
	}

	internal static qud GetSettings()
	{
		return (qud)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "6g!FgjlGSl", null);
	}

	internal static qud GetDescriptorFor(fbw A_0)
	{
		object[] obj = new object[1] { (object)A_0 };
		return (qud)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "aQDOBjlGSj", obj);
	}

	internal bool TryRead(Stream A_0)
	{
		object[] obj = new object[2] { this, A_0 };
		// Casting to bool unboxes the result, so a null result throws NullReferenceException
		// rather than giving false.
		return (bool)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "7crajjlGT\"", obj);
	}

	internal static string DecodeString(string A_0)
	{
		object[] obj = new object[1] { A_0 };
		return (string)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "K]_=SjlGT3", obj);
	}

	internal static bool Compare(string A_0, string A_1)
	{
		object[] obj = new object[2] { A_0, A_1 };
		return (bool)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "`9-+>jlGT0", obj);
	}

	internal static bool CompareWithOptions(string A_0, string A_1, rdd A_2)
	{
		object[] obj = new object[3] { A_0, A_1, (object)A_2 };
		return (bool)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "6K[=fjlGSL", obj);
	}

	internal static bool CompareBytes(byte[] A_0, byte[] A_1, string A_2)
	{
		object[] obj = new object[3] { A_0, A_1, A_2 };
		return (bool)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "2!3iXjlGS_", obj);
	}

	private static Stream OpenResource(string A_0, Assembly A_1, bool A_2)
	{
		// Takes the same arguments as the two-parameter overload plus a boxed bool, and sends a
		// different identifier.
		object[] obj = new object[3] { A_0, A_1, (object)A_2 };
		return (Stream)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "D!'d;jlGSe", obj);
	}

	private static string ResolveResourceName(string A_0, Assembly A_1)
	{
		object[] obj = new object[2] { A_0, A_1 };
		return (string)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "$0L:-jlGSd", obj);
	}

	private static string GetAssemblyPrefix(Assembly A_0)
	{
		object[] obj = new object[1] { A_0 };
		return (string)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "]]S86jlGSa", obj);
	}

	private static Stream OpenManifestStream(Assembly A_0, string A_1)
	{
		object[] obj = new object[2] { A_0, A_1 };
		return (Stream)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "8ESsljlGSa", obj);
	}

	private static Stream OpenFile(string A_0)
	{
		object[] obj = new object[1] { A_0 };
		return (Stream)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "Qfd>fjlGSb", obj);
	}

	internal static se<string> GetNames(string A_0, rdd A_1)
	{
		object[] obj = new object[2] { A_0, (object)A_1 };
		return (se<string>)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "S*&bjjlGS/", obj);
	}

	private static XmlNodeList SelectNodes(string A_0)
	{
		object[] obj = new object[1] { A_0 };
		return (XmlNodeList)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "2<NrYjlGS2", obj);
	}

	internal static rdd GetSetting(string A_0)
	{
		object[] obj = new object[1] { A_0 };
		return (rdd)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "N990[jlGS?", obj);
	}

	private static bool IsKnownName(string A_0)
	{
		object[] obj = new object[1] { A_0 };
		return (bool)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "dcTTLjlGS;", obj);
	}

	private static bool IsValidName(string A_0)
	{
		object[] obj = new object[1] { A_0 };
		return (bool)EmbeddedResources.GetOrCreateHandle().adjr(EmbeddedResources.GetResourceStream(), "\"Qnb(jlGS<", obj);
	}

	private static ResourceLoader2 GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Plain static field with no locking: SetInstance replaces any earlier instance, and
	/// GetInstance returns null until one is set.
	/// </summary>
	internal static void SetInstance(ResourceLoader2 A_0)
	{
		instance = A_0;
	}

	private static void InitializeDescriptors(ref List<fbw> A_0)
	{
		object[] array = new object[1] { A_0 };
		try
		{
			// The handle receives the array, not the caller's variable; the finally block copies
			// element 0 back, so the caller sees any list placed there even when the call throws.
			EmbeddedResources.GetOrCreateHandle().adel(EmbeddedResources.GetResourceStream(), "ETZ<@jlGUI", array);
		}
		finally
		{
			A_0 = (List<fbw>)array[0];
		}
	}
}
