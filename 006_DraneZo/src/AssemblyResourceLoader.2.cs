/*
 * Each method here packs its arguments into an object array, with the instance itself in the first
 * slot for instance methods. It then hands that array, the stream from
 * EmbeddedResourceLoader.GetResourceStream and a fixed key string to the invoker from
 * EmbeddedResourceLoader.GetInstance. Calls that return nothing go through acoj, and the others go
 * through acrm, whose object result is cast to the method's return type. No method body reads or
 * writes the fields directly; instance methods pass `this`, which gives the invoked code a
 * reference to the object. The static constructor makes one such call with no arguments before any
 * member of the class is first used.
 */
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class AssemblyResourceLoader
{
	private string[] values;

	private string text;

	private System.DateTime validFrom;

	private System.DateTime validTo;

	private bool loaded;

	private static AssemblyResourceLoader instance;

	private static euy<string> primaryList;

	private static euy<string> secondaryList;

	private static readonly KeyPair[] pairs;

	/// <summary>
	/// The runtime runs this once, before the first static member access or instance creation, so
	/// every later forwarded call happens after it.
	/// </summary>
	static AssemblyResourceLoader()
	{
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		string key = "OJASFV51$a";
		invoker.acoj(stream, key, null);
	}

	/// <summary>
	/// The argument slots are positional: this, then the resource name, then the assembly, so
	/// reordering them changes what the invoked code receives.
	/// </summary>
	internal void Bootstrap(string resourceName, Assembly assembly)
	{
		object[] args = new object[3];
		args[0] = this;
		args[1] = resourceName;
		args[2] = assembly;
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		invoker.acoj(stream, "4/8RFV51$0", args);
	}

	/// <summary>
	/// This overload uses its own key and passes the stream in slot 1 instead of a name and an
	/// assembly.
	/// </summary>
	internal void Bootstrap(Stream source)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = source;
		Invoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		invoker.acoj(stream, "PbY\"JV51$>", args);
	}

	/// <summary>
	/// The cast throws InvalidCastException if acrm returns an object of another type; the same
	/// holds for every forwarding method below.
	/// </summary>
	internal static dat LoadTable()
	{
		return (dat)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "`M93&V51!s", null);
	}

	internal static dat LoadIndex()
	{
		return (dat)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "&>Q\"pV51!p", null);
	}

	/// <summary>
	/// The result is unboxed to bool, so a null from acrm throws NullReferenceException instead of
	/// reading as false.
	/// </summary>
	private bool LoadFrom(Stream source)
	{
		object[] args = new object[2];
		args[0] = this;
		args[1] = source;
		return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "?_aBjV51!q", args);
	}

	private static string ConvertText(string value)
	{
		object[] args = new object[1];
		args[0] = value;
		return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "dA*J2V51#\"", args);
	}

	/// <summary>
	/// Each Verify overload sends a different key, so the overload the compiler picks from the
	/// argument types decides which invoked routine runs.
	/// </summary>
	private static bool Verify(string first, string second)
	{
		object[] args = new object[2];
		args[0] = first;
		args[1] = second;
		return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "Oe\\\\GV51##", args);
	}

	private static bool Verify(string first, string second, string third)
	{
		object[] args = new object[3];
		args[0] = first;
		args[1] = second;
		args[2] = third;
		return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "nY;kRV51#4", args);
	}

	private static bool Verify(byte[] first, byte[] second, string third)
	{
		object[] args = new object[3];
		args[0] = first;
		args[1] = second;
		args[2] = third;
		return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "R\\QXPV51#9", args);
	}

	private static Stream OpenResource(string resourceName, Assembly assembly)
	{
		object[] args = new object[2];
		args[0] = resourceName;
		args[1] = assembly;
		return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ";PU\"]V51\"S", args);
	}

	private static string FindResourceName(string resourceName, Assembly assembly)
	{
		object[] args = new object[2];
		args[0] = resourceName;
		args[1] = assembly;
		return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "\\>,gnV51\"]", args);
	}

	private static string GetAssemblyKey(Assembly assembly)
	{
		object[] args = new object[1];
		args[0] = assembly;
		return (string)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "0;G;:V51\"]", args);
	}

	private static Stream OpenAssemblyResource(Assembly assembly, string resourceName)
	{
		object[] args = new object[2];
		args[0] = assembly;
		args[1] = resourceName;
		return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "H_[@1V51\"]", args);
	}

	private static Stream OpenStream(string name)
	{
		object[] args = new object[1];
		args[0] = name;
		return (Stream)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), ";kp+^V51\"^", args);
	}

	private static euy<string> ParseList(string first, string second)
	{
		object[] args = new object[2];
		args[0] = first;
		args[1] = second;
		return (euy<string>)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "pnOUYV51\"\\", args);
	}

	private static XmlNodeList SelectNodes(string xml)
	{
		object[] args = new object[1];
		args[0] = xml;
		return (XmlNodeList)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "lD12LV51#d", args);
	}

	private static bool IsValid(string value)
	{
		object[] args = new object[1];
		args[0] = value;
		return (bool)EmbeddedResourceLoader.GetInstance().acrm(EmbeddedResourceLoader.GetResourceStream(), "DPX&%V51#d", args);
	}

	/// <summary>
	/// An immutable pair whose readonly fields are set only in the constructor; a default instance
	/// has both fields null.
	/// </summary>
	private struct KeyPair
	{
		internal readonly string Key;

		internal readonly string Value;

		internal KeyPair(string key, string value)
		{
			Key = key;
			Value = value;
		}
	}
}
