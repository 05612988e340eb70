/*
 * Brings together several small helpers. Most LicenseHelper methods hand their arguments to the
 * ResourceInvoker returned by ResourceLoader3.GetInstance(), along with
 * ResourceLoader3.GetResourceStream() and a fixed key string, and cast whatever comes back; only
 * the license and instance accessors read or write fields directly. ShortRecord stores one 16-bit
 * value in a fixed-size binary record, and PageLayoutConverter turns PageLayout values into
 * StringTable3 strings and back. SvgPathElement creates one path segment list provider on first
 * use and shares it between its list properties. PropertyBag reads and writes members by integer
 * key, and DocumentExtensions use an attached ContentNode's own data when one is present and
 * otherwise build it from a collection.
 */
using DraneZo;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

/// <summary>
/// Holds license and resource state, but its behaviour comes from the invoker, which chooses work
/// by key string. The argument arrays are positional, so changing their order or length changes
/// what the invoked code receives.
/// </summary>
internal sealed class LicenseHelper
{
	private bool isLoaded;

	internal static bool licenseChecked;

	internal static readonly Dictionary<string, DocumentFormat> resourceCache;

	internal string[] paths;

	internal string location;

	internal DateTime startTime;

	internal DateTime expiresAt;

	internal LicenseSettings configuration;

	private LicenseInfo licenseInfo;

	private static LicenseHelper instance;

	internal static StringList<string> stringCache;

	internal static StringList<string> secondaryStringCache;

	internal static readonly NameValuePair[] entries;

	/// <summary>
	/// Runs once, before the type is first used, and passes no arguments. If the invoked code
	/// throws here, later uses of LicenseHelper fail with TypeInitializationException.
	/// </summary>
	static LicenseHelper()
	{
		((ResourceInvoker)ResourceLoader3.GetInstance()).Invoke(ResourceLoader3.GetResourceStream(), "P),'VMMm;'", null);
	}

	/// <summary>
	/// Passes this instance first, then name, assembly and the required flag, all as a four-element
	/// array.
	/// </summary>
	internal void RegisterResource(string name, Assembly assembly, bool required)
	{
		((ResourceInvoker)ResourceLoader3.GetInstance()).Invoke(ResourceLoader3.GetResourceStream(), "9o+afMMm;:", new object[4] { this, name, assembly, required });
	}

	/// <summary>
	/// Same as the overload above but without the required flag, so the array has three elements
	/// and a different key string is used.
	/// </summary>
	internal void RegisterResource(string name, Assembly assembly)
	{
		((ResourceInvoker)ResourceLoader3.GetInstance()).Invoke(ResourceLoader3.GetResourceStream(), "h2dMSMMm:?", new object[3] { this, name, assembly });
	}

	/// <summary>
	/// Static, with a null argument array, so it depends only on state the invoked code can reach
	/// by itself.
	/// </summary>
	internal static void CheckLicense()
	{
		((ResourceInvoker)ResourceLoader3.GetInstance()).Invoke(ResourceLoader3.GetResourceStream(), "Vhg:kMMm;5", null);
	}

	private static Stream OpenResource(string name, Assembly assembly)
	{
		// A null result passes through the reference cast as null. A non-Stream result throws
		// InvalidCastException.
		return (Stream)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "+c_M@MMm;-", new object[2] { name, assembly });
	}

	internal void RegisterStream(Stream stream)
	{
		((ResourceInvoker)ResourceLoader3.GetInstance()).Invoke(ResourceLoader3.GetResourceStream(), ".ZTIIMMm;2", new object[2] { this, stream });
	}

	internal static LicenseSettings LoadSettings()
	{
		return (LicenseSettings)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "B9%q1MMm9/", null);
	}

	internal static LicenseSettings LoadDefaultSettings()
	{
		return (LicenseSettings)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "#*+Y%MMm9>", null);
	}

	internal bool VerifySignature(Stream stream)
	{
		// Unboxing to bool throws if the invoked code returns null, so callers get an exception
		// rather than false in that case.
		return (bool)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), ",E@_BMMm97", new object[2] { this, stream });
	}

	internal static string ResolveName(string name)
	{
		// Returns the name as mapped by the invoked code; the method does no processing of its
		// own.
		return (string)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "[>p3*MMm9`", new object[1] { name });
	}

	internal static bool AreEqual(string first, string second)
	{
		return (bool)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "rf2qsMMm9_", new object[2] { first, second });
	}

	internal static bool AreEqualWithInfo(string first, string second, LicenseInfoData info)
	{
		// Same pair of strings as AreEqual, with a LicenseInfoData as a third argument.
		return (bool)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "K8tnMMMm9[", new object[3] { first, second, info });
	}

	internal static bool VerifyBytes(byte[] data, byte[] signature, string key)
	{
		// Passes the data bytes, signature bytes and key string in that order. Like the other bool
		// results, null from the invoker throws on unboxing.
		return (bool)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "DN9[8MMm9h", new object[3] { data, signature, key });
	}

	private static Stream FindResourceStream(string name, Assembly assembly, bool required)
	{
		// The required flag is passed along unchanged; what happens when nothing is found depends
		// on the invoked code.
		return (Stream)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "&rqp1MMm:,", new object[3] { name, assembly, required });
	}

	private static string GetResourceName(string name, Assembly assembly)
	{
		return (string)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "k)PC[MMm:1", new object[2] { name, assembly });
	}

	private static string GetAssemblyName(Assembly assembly)
	{
		return (string)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "AWD_/MMm:0", new object[1] { assembly });
	}

	private static Stream GetManifestStream(Assembly assembly, string name)
	{
		return (Stream)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "DN9[8MMm:7", new object[2] { assembly, name });
	}

	private static Stream OpenStream(string name)
	{
		return (Stream)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "d>a*EMMm:H", new object[1] { name });
	}

	internal static StringList<string> GetStringList(string name, LicenseInfoData info)
	{
		// Returns a StringList built for the given name and info.
		return (StringList<string>)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "IuTDHMMm:J", new object[2] { name, info });
	}

	private static XmlNodeList SelectNodes(string xml)
	{
		// Takes raw XML text and returns the matching XmlNodeList as produced by the invoked code.
		return (XmlNodeList)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "pl15lMMm:Q", new object[1] { xml });
	}

	internal static LicenseInfoData LoadLicenseInfo(string xml)
	{
		// Parses the XML string into LicenseInfoData through the invoker.
		return (LicenseInfoData)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), "jGf+XMMm:P", new object[1] { xml });
	}

	private static bool IsValidName(string name)
	{
		return (bool)((ResourceInvoker)ResourceLoader3.GetInstance()).InvokeResult(ResourceLoader3.GetResourceStream(), ")NB]8MMm:R", new object[1] { name });
	}

	/// <summary>
	/// A plain field read with no loading or checking, so it returns whatever SetLicense last
	/// stored.
	/// </summary>
	internal LicenseInfo GetLicense()
	{
		return licenseInfo;
	}

	internal void SetLicense(LicenseInfo info)
	{
		licenseInfo = info;
	}

	/// <summary>
	/// Creates no instance; it returns the static field as it currently stands.
	/// </summary>
	internal static LicenseHelper GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Replaces the shared instance outright. Code that already read the old instance keeps a
	/// reference to it.
	/// </summary>
	internal static void SetInstance(LicenseHelper helper)
	{
		instance = helper;
	}

	/// <summary>
	/// An immutable name/value pair. Its readonly fields are set only by the constructor. It is the
	/// element type of the entries array.
	/// </summary>
	internal struct NameValuePair
	{
		internal readonly string Name;

		internal readonly string Value;

		internal NameValuePair(string name, string value)
		{
			Name = name;
			Value = value;
		}
	}
}
/// <summary>
/// A record whose body is a 16-bit value followed by 12 padding bytes, 14 bytes in total.
/// </summary>
internal sealed class ShortRecord : BinaryRecord
{
	private short value;

	internal short GetValue()
	{
		return value;
	}

	internal void SetValue(short newValue)
	{
		value = newValue;
	}

	protected override void ReadFields(BinaryReader reader)
	{
		SetValue(BinaryValueIO.ReadInt16(reader));
		// Skips the padding so the reader ends up past the whole record. BinaryReader.ReadBytes
		// returns fewer bytes, without throwing, if the stream ends first.
		reader.ReadBytes(12);
	}

	protected override void WriteFields(BinaryWriter writer)
	{
		BinaryValueIO.WriteInt16(writer, GetValue());
		// Writes 12 zero bytes so that a written record has the same 14-byte length that
		// ReadFields consumes.
		writer.Write(new byte[12]);
	}
}
/// <summary>
/// Converts between PageLayout and its string name. The six named layouts round-trip:
/// ParsePageLayout(GetPageLayoutName(PageLayout.TwoPageLeft)) yields TwoPageLeft again.
/// </summary>
internal sealed class PageLayoutConverter
{
	public static string GetPageLayoutName(PageLayout layout)
	{
		// Any value outside the six listed, including Default, gets a separate fallback string
		// that is not among the six.
		return layout switch
		{
			PageLayout.SinglePage => StringTable3.GetString(-1480420016), 
			PageLayout.OneColumn => StringTable3.GetString(-1480420029), 
			PageLayout.TwoColumnLeft => StringTable3.GetString(-1480133291), 
			PageLayout.TwoColumnRight => StringTable3.GetString(-1480133303), 
			PageLayout.TwoPageLeft => StringTable3.GetString(-1480133252), 
			PageLayout.TwoPageRight => StringTable3.GetString(-1480133266), 
			_ => StringTable3.GetString(-1479924446), 
		};
	}

	/// <summary>
	/// Tests the names one by one with string ==, an ordinal, case-sensitive comparison. A null
	/// name matches none of them.
	/// </summary>
	public static PageLayout ParsePageLayout(string name)
	{
		if (name == StringTable3.GetString(-1480420016))
		{
			return PageLayout.SinglePage;
		}
		if (name == StringTable3.GetString(-1480420029))
		{
			return PageLayout.OneColumn;
		}
		if (name == StringTable3.GetString(-1480133291))
		{
			return PageLayout.TwoColumnLeft;
		}
		if (name == StringTable3.GetString(-1480133303))
		{
			return PageLayout.TwoColumnRight;
		}
		if (name == StringTable3.GetString(-1480133252))
		{
			return PageLayout.TwoPageLeft;
		}
		if (name == StringTable3.GetString(-1480133266))
		{
			return PageLayout.TwoPageRight;
		}
		// Reached for unknown text, for null and for the fallback string, so all of these map to
		// Default.
		return PageLayout.Default;
	}
}
/// <summary>
/// Holds a primary string and an optional secondary one. With the one-argument constructor the
/// secondary stays null.
/// </summary>
internal sealed class StringPair
{
	private string primary;

	private string secondary;

	internal StringPair(string primaryValue)
	{
		primary = primaryValue;
	}

	internal StringPair(string primaryValue, string secondaryValue)
		: this(primaryValue)
	{
		secondary = secondaryValue;
	}

	internal string GetPrimary()
	{
		return primary;
	}

	internal string GetSecondary()
	{
		return secondary;
	}
}
/// <summary>
/// An SVG path element exposed to scripts under the names in its BindingName attributes. Its list
/// properties share one lazily created provider.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible]
[BindingName("SVGPathElement")]
[ElementType(ElementKind.Element)]
internal sealed class SvgPathElement : SvgElementBase, IAnimatedPathData
{
	/// <summary>
	/// Stays null until one of the list properties is first used. The three accessors build it with
	/// the same name string and Animated flag, so whichever runs first sets it up for all of them.
	/// </summary>
	private SvgPathSegListProvider pathSegListProvider;

	public SvgPathSegList PathSegList
	{
		get
		{
			if (pathSegListProvider == null)
			{
				pathSegListProvider = new SvgPathSegListProvider(this, StringTable3.GetString(-1480040983), ElementFlags2.Animated);
			}
			// Reads the base value, which the setter below writes. AnimatedPathSegList reads the
			// AnimVal of the same animated value.
			return pathSegListProvider.GetAnimatedValue().BaseVal;
		}
		set
		{
			if (pathSegListProvider == null)
			{
				pathSegListProvider = new SvgPathSegListProvider(this, StringTable3.GetString(-1480040983), ElementFlags2.Animated);
			}
			// Replaces the base list on the shared provider. The animated view reads from the same
			// provider.
			pathSegListProvider.GetAnimatedValue().BaseVal = value;
		}
	}

	public SvgPathSegList AnimatedPathSegList
	{
		get
		{
			if (pathSegListProvider == null)
			{
				pathSegListProvider = new SvgPathSegListProvider(this, StringTable3.GetString(-1480040983), ElementFlags2.Animated);
			}
			return pathSegListProvider.GetAnimatedValue().AnimVal;
		}
	}

	/// <summary>
	/// Each factory method below only builds a new segment from its arguments. None adds it to
	/// PathSegList, so a caller must insert it to change the path.
	/// </summary>
	[BindingName("createSVGPathSegClosePath")]
	public SvgPathSegClosePath CreateSVGPathSegClosePath()
	{
		return new SvgPathSegClosePath();
	}

	[BindingName("createSVGPathSegMovetoAbs")]
	public SvgPathSegMovetoAbs CreateSVGPathSegMovetoAbs(float x, float y)
	{
		return new SvgPathSegMovetoAbs(x, y);
	}

	[BindingName("createSVGPathSegMovetoRel")]
	public SvgPathSegMovetoRel CreateSVGPathSegMovetoRel(float x, float y)
	{
		return new SvgPathSegMovetoRel(x, y);
	}

	[BindingName("createSVGPathSegLinetoAbs")]
	public SvgPathSegLinetoAbs CreateSVGPathSegLinetoAbs(float x, float y)
	{
		return new SvgPathSegLinetoAbs(x, y);
	}

	[BindingName("createSVGPathSegLinetoRel")]
	public SvgPathSegLinetoRel CreateSVGPathSegLinetoRel(float x, float y)
	{
		return new SvgPathSegLinetoRel(x, y);
	}

	[BindingName("createSVGPathSegCurvetoCubicAbs")]
	public SvgPathSegCurvetoCubicAbs CreateSVGPathSegCurvetoCubicAbs(float x, float y, float x1, float y1, float x2, float y2)
	{
		return new SvgPathSegCurvetoCubicAbs(x, y, x1, y1, x2, y2);
	}

	[BindingName("createSVGPathSegCurvetoCubicRel")]
	public SvgPathSegCurvetoCubicRel CreateSVGPathSegCurvetoCubicRel(float x, float y, float x1, float y1, float x2, float y2)
	{
		return new SvgPathSegCurvetoCubicRel(x, y, x1, y1, x2, y2);
	}

	[BindingName("createSVGPathSegCurvetoQuadraticAbs")]
	public SvgPathSegCurvetoQuadraticAbs CreateSVGPathSegCurvetoQuadraticAbs(float x, float y, float x1, float y1)
	{
		return new SvgPathSegCurvetoQuadraticAbs(x, y, x1, y1);
	}

	[BindingName("createSVGPathSegCurvetoQuadraticRel")]
	public SvgPathSegCurvetoQuadraticRel CreateSVGPathSegCurvetoQuadraticRel(float x, float y, float x1, float y1)
	{
		return new SvgPathSegCurvetoQuadraticRel(x, y, x1, y1);
	}

	/// <summary>
	/// The two radii, the rotation angle and the two arc flags are passed in the constructor's own
	/// order.
	/// </summary>
	[BindingName("createSVGPathSegArcAbs")]
	public SvgPathSegArcAbs CreateSVGPathSegArcAbs(float x, float y, float r1, float r2, float angle, bool largeArcFlag, bool sweepFlag)
	{
		return new SvgPathSegArcAbs(x, y, r1, r2, angle, largeArcFlag, sweepFlag);
	}

	[BindingName("createSVGPathSegArcRel")]
	public SvgPathSegArcRel CreateSVGPathSegArcRel(float x, float y, float r1, float r2, float angle, bool largeArcFlag, bool sweepFlag)
	{
		return new SvgPathSegArcRel(x, y, r1, r2, angle, largeArcFlag, sweepFlag);
	}

	[BindingName("createSVGPathSegLinetoHorizontalAbs")]
	public SvgPathSegLinetoHorizontalAbs CreateSVGPathSegLinetoHorizontalAbs(float x)
	{
		return new SvgPathSegLinetoHorizontalAbs(x);
	}

	[BindingName("createSVGPathSegLinetoHorizontalRel")]
	public SvgPathSegLinetoHorizontalRel CreateSVGPathSegLinetoHorizontalRel(float x)
	{
		return new SvgPathSegLinetoHorizontalRel(x);
	}

	[BindingName("createSVGPathSegLinetoVerticalAbs")]
	public SvgPathSegLinetoVerticalAbs CreateSVGPathSegLinetoVerticalAbs(float y)
	{
		return new SvgPathSegLinetoVerticalAbs(y);
	}

	[BindingName("createSVGPathSegLinetoVerticalRel")]
	public SvgPathSegLinetoVerticalRel CreateSVGPathSegLinetoVerticalRel(float y)
	{
		return new SvgPathSegLinetoVerticalRel(y);
	}

	[BindingName("createSVGPathSegCurvetoCubicSmoothAbs")]
	public SvgPathSegCurvetoCubicSmoothAbs CreateSVGPathSegCurvetoCubicSmoothAbs(float x, float y, float x2, float y2)
	{
		return new SvgPathSegCurvetoCubicSmoothAbs(x, y, x2, y2);
	}

	[BindingName("createSVGPathSegCurvetoCubicSmoothRel")]
	public SvgPathSegCurvetoCubicSmoothRel CreateSVGPathSegCurvetoCubicSmoothRel(float x, float y, float x2, float y2)
	{
		return new SvgPathSegCurvetoCubicSmoothRel(x, y, x2, y2);
	}

	[BindingName("createSVGPathSegCurvetoQuadraticSmoothAbs")]
	public SvgPathSegCurvetoQuadraticSmoothAbs CreateSVGPathSegCurvetoQuadraticSmoothAbs(float x, float y)
	{
		return new SvgPathSegCurvetoQuadraticSmoothAbs(x, y);
	}

	[BindingName("createSVGPathSegCurvetoQuadraticSmoothRel")]
	public SvgPathSegCurvetoQuadraticSmoothRel CreateSVGPathSegCurvetoQuadraticSmoothRel(float x, float y)
	{
		return new SvgPathSegCurvetoQuadraticSmoothRel(x, y);
	}
}
/// <summary>
/// A state object with six flags and two lists, read and written by integer key through GetMember
/// and SetMember.
/// </summary>
internal sealed class PropertyBag : StateBase
{
	public ValueList<object> Keys;

	public ValueList<object> Items;

	public bool IsActive;

	public bool IsLocked;

	public bool IsHidden;

	public bool IsSelected;

	public bool IsReadOnly;

	public bool IsDirty;

	/// <summary>
	/// Sets the same defaults as ResetFields: every flag false and two empty lists.
	/// </summary>
	public PropertyBag()
	{
		IsActive = false;
		IsLocked = false;
		IsHidden = false;
		IsSelected = false;
		IsReadOnly = false;
		IsDirty = false;
		Keys = new ValueList<object>();
		Items = new ValueList<object>();
	}

	/// <summary>
	/// Puts new lists in place instead of clearing the old ones. Code that still holds the previous
	/// Keys or Items lists keeps seeing their old contents.
	/// </summary>
	protected static void ResetFields(PropertyBag bag)
	{
		bag.IsActive = false;
		bag.IsLocked = false;
		bag.IsHidden = false;
		bag.IsSelected = false;
		bag.IsReadOnly = false;
		bag.IsDirty = false;
		bag.Keys = new ValueList<object>();
		bag.Items = new ValueList<object>();
	}

	/// <summary>
	/// Unknown keys go to the base class. The original value is returned, not the converted one:
	/// with a list key, the caller gets back the IValueSource it passed in.
	/// </summary>
	public override object SetMember(string name, int key, object value, bool option)
	{
		switch (key)
		{
		case 811170342:
			// value must implement IValueSource, otherwise the cast throws InvalidCastException.
			// From builds a new list rather than keeping the source.
			Keys = (ValueList<object>)ValueList<object>.From<object>((IValueSource)value);
			return value;
		case 200911906:
			// Boolean keys go through ValueConverter.ToBoolean, so non-bool inputs are converted
			// rather than rejected here.
			IsLocked = ValueConverter.ToBoolean(value);
			return value;
		case 209337520:
			IsSelected = ValueConverter.ToBoolean(value);
			return value;
		case 721646942:
			IsDirty = ValueConverter.ToBoolean(value);
			return value;
		case 1405058752:
			IsActive = ValueConverter.ToBoolean(value);
			return value;
		case 1716611186:
			IsHidden = ValueConverter.ToBoolean(value);
			return value;
		case 1995419992:
			Items = (ValueList<object>)ValueList<object>.From<object>((IValueSource)value);
			return value;
		case 1684880940:
			IsReadOnly = ValueConverter.ToBoolean(value);
			return value;
		default:
			return base.SetMember(name, key, value, option);
		}
	}

	public override object GetMember(string name, int key, bool option, bool secondOption, bool thirdOption)
	{
		// Uses the same eight keys as SetMember. The boolean flags come back boxed.
		return key switch
		{
			811170342 => Keys, 
			200911906 => IsLocked, 
			209337520 => IsSelected, 
			721646942 => IsDirty, 
			1405058752 => IsActive, 
			1716611186 => IsHidden, 
			1995419992 => Items, 
			1684880940 => IsReadOnly, 
			_ => base.GetMember(name, key, option, secondOption, thirdOption), 
		};
	}

	/// <summary>
	/// Adds eight names from StringTable3 first, then lets the base class add its own.
	/// </summary>
	public override void RegisterNames(ValueList<string> names)
	{
		names.Add(StringTable3.GetString(-1478892192));
		names.Add(StringTable3.GetString(-1478892269));
		names.Add(StringTable3.GetString(-1478892286));
		names.Add(StringTable3.GetString(-1478892241));
		names.Add(StringTable3.GetString(-1478892045));
		names.Add(StringTable3.GetString(-1478892132));
		names.Add(StringTable3.GetString(-1478892128));
		names.Add(StringTable3.GetString(-1480572221));
		base.RegisterNames(names);
	}
}
/// <summary>
/// A stateless transformer. Its single shared Instance is created in the static constructor.
/// </summary>
internal sealed class TransformService : IStringTransformer
{
	public static readonly IStringTransformer Instance;

	static TransformService()
	{
		Instance = new TransformService();
	}

	public string Transform(string input)
	{
		// Every call passes the same fixed StringTable3 string as the second argument, so the
		// output depends only on input.
		return NameUtils.Transform(input, StringTable3.GetString(-1479910831));
	}
}
internal static class DocumentExtensions
{
	/// <summary>
	/// Uses the collection held by an attached ContentNode. Otherwise it creates a new one with
	/// both flags false, so repeated calls on such a node return separate collections.
	/// </summary>
	internal static ContentCollection GetContentCollection(this DocumentNode node)
	{
		if (node.GetAttachedNode() is ContentNode)
		{
			return ((ContentNode)node.GetAttachedNode()).GetContentCollection();
		}
		return ContentCollection.Create(node, false, false);
	}

	internal static List<TextRun> GetTextRuns(this DocumentNode node, ContentCollection collection)
	{
		List<TextRun> list;
		// When a ContentNode is attached, its list is returned and the collection argument is
		// ignored.
		if (node.GetAttachedNode() is ContentNode)
		{
			list = ((ContentNode)node.GetAttachedNode()).GetTextRuns();
		}
		else
		{
			// Without an attached ContentNode, a new list is filled from the given collection, so
			// the caller owns the result.
			list = new List<TextRun>();
			ContentNode.CollectTextRuns(collection, list);
		}
		return list;
	}

	internal static List<ContentNode.ContentItem> GetContentItems(this DocumentNode node, ContentCollection collection)
	{
		List<ContentNode.ContentItem> list;
		// Same two branches as GetTextRuns, but for content items: the attached node's list, or a
		// new list collected from the collection.
		if (node.GetAttachedNode() is ContentNode)
		{
			list = ((ContentNode)node.GetAttachedNode()).GetContentItems();
		}
		else
		{
			list = new List<ContentNode.ContentItem>();
			ContentNode.CollectContentItems(collection, list);
		}
		return list;
	}
}
