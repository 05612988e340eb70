using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;

internal sealed class AssemblyLoader
{
	private bool isLoaded;

	internal static bool debugEnabled;

	internal static readonly Dictionary<string, Module> modules;

	internal string[] paths;

	internal string location;

	internal DateTime createdAt;

	internal DateTime modifiedAt;

	internal Settings settings;

	internal List<Module> moduleList;

	private static AssemblyLoader current;

	internal static Lookup<string> primaryLookup;

	internal static Lookup<string> secondaryLookup;

	internal static readonly NameValuePair[] pairs;

	public AssemblyLoader()
	{
		Initialize(ref isLoaded, ref settings, ref moduleList);
	}

	/// <summary>
	/// This runs once, before the first instance or static member is used. If it throws, the type
	/// stays unusable for the life of the process.
	/// </summary>
	static AssemblyLoader()
	{
		ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		string key = "#(:cAIsufX";
		invoker.Invoke(stream, key, null);
	}

	internal void LoadWithOptions(string name, Assembly assembly, bool flag)
	{
		// The routine reads these arguments by position, so their order and count are part of the
		// contract with it.
		object[] args = new object[4] { this, name, assembly, flag };
		ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		string key = "[XEFGIsufY";
		invoker.Invoke(stream, key, args);
	}

	internal void LoadAssembly(string name, Assembly assembly)
	{
		object[] args = new object[3] { this, name, assembly };
		ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		string key = "=+,@=IsufR";
		invoker.Invoke(stream, key, args);
	}

	internal static void Reset()
	{
		ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		string key = "!.B-;IsufY";
		invoker.Invoke(stream, key, null);
	}

	private static Stream OpenStream(string name, Assembly assembly)
	{
		object[] args = new object[2] { name, assembly };
		return (Stream)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "kC%W#Isuea", args);
	}

	internal void LoadStream(Stream source)
	{
		object[] args = new object[2] { this, source };
		ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		string key = "]R>'MIsue\\";
		invoker.Invoke(stream, key, args);
	}

	internal static Settings GetSettings()
	{
		// The cast is checked at run time and throws if the routine returns another type. Unboxing
		// a bool from null throws as well.
		return (Settings)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "]R>'MIsugm", null);
	}

	internal static Settings GetDefaultSettings()
	{
		return (Settings)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "&:JhKIsugo", null);
	}

	internal static Settings GetModuleSettings(Module module)
	{
		object[] args = new object[1] { module };
		return (Settings)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), ";LNh8Isugi", args);
	}

	internal bool TryReadHeader(Stream source)
	{
		object[] args = new object[2] { this, source };
		return (bool)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "=abR?Isugk", args);
	}

	internal static string ReadText(string path)
	{
		object[] args = new object[1] { path };
		return (string)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "=+>L?Isug7", args);
	}

	internal static bool IsEqualName(string first, string second)
	{
		object[] args = new object[2] { first, second };
		return (bool)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "U47H5Isug.", args);
	}

	internal static bool IsMatchingName(string first, string second, Descriptor descriptor)
	{
		object[] args = new object[3] { first, second, descriptor };
		return (bool)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "eUMjhIsug$", args);
	}

	internal static bool IsSameBytes(byte[] first, byte[] second, string name)
	{
		object[] args = new object[3] { first, second, name };
		return (bool)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "G'nR[Isufg", args);
	}

	private static Stream OpenResource(string name, Assembly assembly, bool flag)
	{
		object[] args = new object[3] { name, assembly, flag };
		return (Stream)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "eU2XeIsufZ", args);
	}

	private static string GetResourcePath(string name, Assembly assembly)
	{
		object[] args = new object[2] { name, assembly };
		return (string)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "Y'bM>IsufW", args);
	}

	private static string GetAssemblyLocation(Assembly assembly)
	{
		object[] args = new object[1] { assembly };
		return (string)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "\"akT?IsufX", args);
	}

	private static Stream GetManifestStream(Assembly assembly, string name)
	{
		object[] args = new object[2] { assembly, name };
		return (Stream)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "R=':)IsufX", args);
	}

	private static Stream OpenFile(string path)
	{
		object[] args = new object[1] { path };
		return (Stream)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "OF2=uIsufY", args);
	}

	internal static Lookup<string> BuildLookup(string name, Descriptor descriptor)
	{
		object[] args = new object[2] { name, descriptor };
		return (Lookup<string>)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "I!g3aIsufT", args);
	}

	private static XmlNodeList LoadNodes(string text)
	{
		object[] args = new object[1] { text };
		return (XmlNodeList)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "c?sn^Isuf>", args);
	}

	internal static Descriptor FindDescriptor(string name)
	{
		object[] args = new object[1] { name };
		return (Descriptor)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "Z[@%CIsuf@", args);
	}

	private static bool CheckPrimary(string name)
	{
		object[] args = new object[1] { name };
		return (bool)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "/pqqhIsuf6", args);
	}

	private static bool CheckSecondary(string name)
	{
		object[] args = new object[1] { name };
		return (bool)EmbeddedResourceLoader.GetInstance().InvokeFunc(EmbeddedResourceLoader.GetResourceStream(), "g3e0jIsuf8", args);
	}

	private static AssemblyLoader GetCurrent()
	{
		return current;
	}

	/// <summary>
	/// One shared slot for every instance; the last loader set here wins.
	/// </summary>
	internal static void SetCurrent(AssemblyLoader loader)
	{
		current = loader;
	}

	/// <summary>
	/// The invoked routine receives and may replace the three values only through this boxed array.
	/// Nothing it changes reaches the caller until the copy-back below.
	/// </summary>
	private static void Initialize(ref bool loaded, ref Settings loaderSettings, ref List<Module> loadedModules)
	{
		object[] args = new object[3] { loaded, loaderSettings, loadedModules };
		ResourceInvoker invoker = EmbeddedResourceLoader.GetInstance();
		Stream stream = EmbeddedResourceLoader.GetResourceStream();
		try
		{
			invoker.Invoke(stream, "c[C(`IsufW", args);
		}
		finally
		{
			// The copy-back sits in finally so the caller's fields take whatever the routine
			// stored before an exception, not just on success.
			loaded = (bool)args[0];
			loaderSettings = (Settings)args[1];
			loadedModules = (List<Module>)args[2];
		}
	}

	internal struct NameValuePair
	{
		internal readonly string Name;

		internal readonly string Value;

		/// <summary>
		/// The fields are readonly, so a pair keeps the name and value it was built with.
		/// </summary>
		internal NameValuePair(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}
}

internal sealed partial class NamedLink : Item, IObjectBinder
{
	private string label;

	private ScalarStyle target;

	internal NamedLink(IOptionalSource source, Formatter formatter)
	{
		ReadFrom(source, formatter);
	}

	public NamedLink(string text)
	{
		SetLabel(text);
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string text)
	{
		label = text;
	}

	public ScalarStyle GetTarget()
	{
		return target;
	}

	public void SetTarget(ScalarStyle style)
	{
		target = style;
	}

	internal override void WriteUnsupported(Formatter formatter)
	{
		throw new NotSupportedException(StringTable.Get(1669907373));
	}

	internal override void Emit(IVisitor4 visitor, Context context)
	{
		Marker tag = GetTag();
		// A null label goes out as an empty string. The tag's emptiness sets the fifth flag.
		visitor.Visit(new Element2(GetAnchor(), GetTag(), (GetLabel() != null) ? GetLabel() : string.Empty, GetTarget(), tag.IsEmpty(), false));
	}

	public override void Accept(INodeVisitor visitor)
	{
		visitor.Visit(this);
	}

	/// <summary>
	/// Equality uses only the tag and the label. Anchor and style are ignored, so two nodes that
	/// differ only in style compare equal.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is NamedLink other && object.Equals(GetTag(), other.GetTag()))
		{
			return object.Equals(GetLabel(), other.GetLabel());
		}
		return false;
	}

	/// <summary>
	/// The hash combines the same two values Equals compares, which keeps equal nodes hashing
	/// alike.
	/// </summary>
	public override int GetHashCode()
	{
		return HashHelper.Combine(GetTag().GetHashCode(), GetLabel());
	}

	/// <summary>
	/// This returns null for a null label, while GetDisplayText returns an empty string.
	/// </summary>
	public static explicit operator string(NamedLink link)
	{
		return link.GetLabel();
	}

	internal override string GetDisplayText(Options options)
	{
		if (GetLabel() != null)
		{
			return GetLabel();
		}
		return string.Empty;
	}

	internal override IEnumerable<Item> GetNodes(Options options)
	{
		// A scalar has no children, so the sequence is always just this node.
		yield return this;
	}

	[SpecialName]
	public override NodeKind GetKind()
	{
		return NodeKind.Scalar;
	}

	/// <summary>
	/// The type and resolver are not used here. Every bind reads with a fresh Formatter.
	/// </summary>
	void IObjectBinder.Bind(IOptionalSource source, Type type, TypeResolver resolver)
	{
		ReadFrom(source, new Formatter());
	}

	void IObjectBinder.Bind(IVisitor4 visitor, TypeChangedHandler handler)
	{
		Emit(visitor, new Context());
	}
}

internal abstract class ContainerBase : DocumentNode, IDictionaryLike, PdfDictionary, IDocumentObject, IDomNode, IEnumerable<KeyValuePair<string, IDocumentObject>>, IEnumerable
{
	protected ContainerBase(IDomNode parent, Version version)
		: base(parent)
	{
		// Both entries are set at construction, so every container starts with them before any
		// caller can read.
		SetEntry(StringTable.Get(1671148842), (IDocumentObject)Registry.Create(StringTable.Get(1670600914)));
		// The version is stored as text and parsed back in GetKeys, so ToText and Parse must
		// round-trip.
		SetEntry(StringTable.Get(1671021859), (IDocumentObject)Registry.Create(AngleUtil.ToText(version)));
	}

	/// <summary>
	/// This returns null when the entry is absent instead of throwing.
	/// </summary>
	[SpecialName]
	public ITextRun GetCount()
	{
		if (ContainsKey(StringTable.Get(1671148842)))
		{
			return GetEntry(StringTable.Get(1671148842)).GetChildren();
		}
		return null;
	}

	[SpecialName]
	public Version GetKeys()
	{
		// There is no presence check here. This relies on the entry written by the constructor
		// still being present.
		return AngleUtil.Parse(GetEntry(StringTable.Get(1671021859)).GetChildren().ToString());
	}

	[SpecialName]
	public IDocumentObject GetValue()
	{
		if (ContainsKey(StringTable.Get(1671186177)))
		{
			IDocumentObject value = GetEntry(StringTable.Get(1671186177));
			// An expanded entry is resolved through its previous sibling. Any other entry is
			// returned as stored.
			if (value.IsExpanded())
			{
				return value.GetPreviousSibling().Resolve();
			}
			return value;
		}
		// This returns null when the key is missing.
		return null;
	}
}
