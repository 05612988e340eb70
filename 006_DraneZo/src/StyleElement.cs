/*
 * Groups several small, unrelated helpers. A scriptable style element keeps a disabled flag
 * locally, stores media and type as attributes, and gets its sheet from a descriptor. A form-field
 * collection finds option items, and a style builder collects style tokens until an end token,
 * then replays them while recording to build a drawable. There is also a bag of render settings
 * with a range-checked quality, a resolver that always yields null, and a composite key with value
 * equality. Glyph-width helpers measure a glyph by font kind, scale widths to 1000-unit space and
 * choose an embedded font stream.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Scriptable style element; only Media and Type go through the attribute store, while Disabled
/// lives in a field.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[Tag("HTMLStyleElement")]
[Scope(ElementKind.Html)]
internal sealed class StyleElement : DomElement, ISheetReference
{
	/// <summary>
	/// Source of the Sheet property; StyleElementAccess hands the same object out to code outside
	/// this class.
	/// </summary>
	private readonly ResolvedDescriptor descriptor;
	/// <summary>
	/// Held only in memory, so setting Disabled neither adds nor removes an attribute.
	/// </summary>
	private bool disabled;
	[Tag("disabled")]
	public bool Disabled
	{
		get
		{
			return disabled;
		}
		set
		{
			disabled = value;
		}
	}
	[Tag("media")]
	public string Media
	{
		get
		{
			// Returns an empty string rather than null when the attribute is absent.
			return GetAttribute(Config2.CatalogKeys.CatalogKey066, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKey066, value);
		}
	}
	[Tag("type")]
	public string Type
	{
		get
		{
			return GetAttribute(Config2.CatalogKeys.CatalogKeyType, string.Empty);
		}
		set
		{
			SetAttribute(Config2.CatalogKeys.CatalogKeyType, value);
		}
	}
	public StyleSheet Sheet
	{
		get
		{
			// Asks the descriptor on every read; nothing is cached here.
			return descriptor.GetResource();
		}
	}

	/// <summary>
	/// Gives other code read access to the private descriptor without making the field public.
	/// </summary>
	internal static class StyleElementAccess
	{
		public static ResolvedDescriptor GetOwner(StyleElement element)
		{
			return element.descriptor;
		}
	}
}
internal sealed class TextMatcher
{
	/// <summary>
	/// Returns false when either string is null or empty; otherwise does an ordinal substring test,
	/// so case and culture matter: ("Abc","b") is true, ("Abc","B") is false.
	/// </summary>
	internal static bool ContainsText(string text, string value)
	{
		bool valueBlank = IsBlank(value);
		bool result;
		if (valueBlank)
		{
			result = false;
		}
		else
		{
			bool textBlank = IsBlank(text);
			if (textBlank)
			{
				result = false;
			}
			else
			{
				result = text.IndexOf(value, StringComparison.Ordinal) >= 0;
			}
		}

		return result;
	}

	internal static bool IsBlank(string text)
	{
		return text == null || text.Length == 0;
	}
}
internal sealed class ItemCollection6 : FormFieldBinding3
{
	[System.Runtime.CompilerServices.SpecialName]
	public override int GetIndex()
	{
		// Despite its name, this returns the number of options in the list under the decoded key,
		// or 0 when the map has no such entry.
		if (!valueMap.ContainsKey(StringDecoder2.GetString(1580231742)))
		{
			return 0;
		}

		return valueMap[StringDecoder2.GetString(1580231742)].GetSdl().GetCount();
	}

	public override FormFieldBinding2 GetItem(int index)
	{
		// Wraps the given index directly; the index is not checked against the option count here.
		return new OptionItem(valueMap, index, formField);
	}

	public override FormFieldBinding2 GetItem(string name)
	{
		return FindItem(name);
	}

	/// <summary>
	/// Searches in two full passes, first by option text, then by selected value, so a text match
	/// at index 5 wins over a value match at index 1. Returns null when neither pass matches or the
	/// options entry is missing.
	/// </summary>
	private FormFieldBinding2 FindItem(string name)
	{
		FormFieldBinding2 item = null;
		if (!valueMap.ContainsKey(StringDecoder2.GetString(1580231742)))
		{
			return item;
		}

		IMutableNodeList options = valueMap[StringDecoder2.GetString(1580231742)].GetSdl();
		// Option indexes are 1-based and run up to the count inclusive.
		for (int i = 1; i <= options.GetCount(); i++)
		{
			if (OptionItem.ReadOptionText(valueMap, i) == name)
			{
				item = new OptionItem(valueMap, i, formField);
				return item;
			}
		}

		for (int j = 1; j <= options.GetCount(); j++)
		{
			if (OptionItem.ReadSelectedValue(valueMap, j) == name)
			{
				item = new OptionItem(valueMap, j, formField);
				return item;
			}
		}

		return item;
	}
}
internal sealed class StyleBuilder : StyleNode
{
	private bool collecting;
	private StyleFragmentGroup fragments;
	private int count;
	private StyledElement3 result;

	/// <summary>
	/// The public constructor always starts in collecting mode with a fresh fragment group under
	/// the given name.
	/// </summary>
	public StyleBuilder(string name) : this(true)
	{
		fragments = new StyleFragmentGroup(name);
	}

	protected StyleBuilder(bool collect) : base(StyleNode.CurrentNode())
	{
		collecting = collect;
	}

	/// <summary>
	/// Remembers the Count property for CreateRenderResult, then always forwards every property to
	/// the parent. The cast throws if a Count value is not a boxed int.
	/// </summary>
	public override void SetProperty(PropertyId2 property, object value)
	{
		if (PropertyId2.Count == property)
		{
			count = (int)value;
		}

		GetParent().SetProperty(property, value);
	}

	protected override void AddFragment()
	{
		// Stores the rendered element so that BuildResult can return it after recording ends.
		result = Render();
	}

	/// <summary>
	/// While collecting, every token except the end token is appended to the group and reported as
	/// consumed (true). The end token registers the group in shared state and, if recording is on,
	/// stops collecting, builds the element and hands it to the parent; it returns false.
	/// </summary>
	public override bool CanReject(Pair6 pair)
	{
		bool rejected = false;
		if (!(pair is StyleEndToken))
		{
			if (collecting)
			{
				fragments.GetItems().Add(pair);
				rejected = true;
			}
		}
		else
		{
			GetSharedState().Register(fragments);
			if (IsRecording())
			{
				collecting = false;
				StyledElement3 built = BuildResult(fragments.GetItems());
				GetParent().AddDrawable(built);
			}
		}

		return rejected;
	}

	protected override StyledElement3 CreateRenderResult()
	{
		// The count comes from the last Count value passed to SetProperty, or 0 if none was
		// passed.
		OrderedItem item = new OrderedItem();
		item.SetCount(count);
		return item;
	}

	public StyledElement3 BuildResult(string name)
	{
		// Looks up a group saved by an earlier end token; a missing or empty group gives null
		// instead of an empty build.
		StyleFragmentGroup group = GetSharedState()[name];
		if (group == null || group.GetItems().Count == 0)
		{
			return null;
		}

		return BuildResult(group.GetItems());
	}

	/// <summary>
	/// Replays each stored token between BeginRecording and EndRecording. Tokens with no wrapper,
	/// or whose wrapper refuses CanExecute, are skipped. The value returned is whatever AddFragment
	/// last stored in result.
	/// </summary>
	public StyledElement3 BuildResult(ElementCollection4 items)
	{
		BeginRecording();
		foreach (Pair6 item in items)
		{
			GuardedOperation operation = WrapperFactory3.CreateWrapper(item);
			if (operation == null)
			{
				continue;
			}

			if (operation.CanExecute())
			{
				operation.Run();
			}
		}

		EndRecording();
		return result;
	}
}
internal sealed class RenderOptions2
{
	/// <summary>
	/// Defaults: every size and offset is 0, every flag is true except isSealed, and payload and
	/// label are null.
	/// </summary>
	private int width = 0;
	private int height = 0;
	private int depth = 0;
	private bool isEnabled = true;
	private bool isVisible = true;
	private bool isReadOnly = true;
	private int offset = 0;
	private bool isLocked = true;
	private bool isHidden = true;
	private bool isSelected = true;
	private bool isExpanded = true;
	private bool isFocused = true;
	private bool isChecked = true;
	private bool isSealed = false;
	private bool isDirty = true;
	private bool isValid = true;
	private int length = 0;
	private byte[] payload = null;
	private string label = null;
	private string tag = StringDecoder2.GetString(1580728209);

	/// <summary>
	/// These dictionaries are created once and their getters return the same instances, so callers
	/// change the settings by editing them in place.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, string> attributes =
		new System.Collections.Generic.Dictionary<string, string>();

	private System.Collections.Generic.Dictionary<string, string> styles =
		new System.Collections.Generic.Dictionary<string, string>();

	private System.Collections.Generic.Dictionary<string, string> metadata =
		new System.Collections.Generic.Dictionary<string, string>();

	private System.Collections.Generic.Dictionary<string, string> headers =
		new System.Collections.Generic.Dictionary<string, string>();

	private System.Collections.Generic.Dictionary<string, string> variables =
		new System.Collections.Generic.Dictionary<string, string>();

	/// <summary>
	/// Default quality; SetQuality keeps it between 0 and 100 inclusive.
	/// </summary>
	private int quality = 95;

	public RenderOptions2()
	{
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	public int GetWidth()
	{
		return width;
	}

	public void SetWidth(int value)
	{
		width = value;
	}

	public int GetHeight()
	{
		return height;
	}

	public void SetHeight(int value)
	{
		height = value;
	}

	public int GetDepth()
	{
		return depth;
	}

	public void SetDepth(int value)
	{
		depth = value;
	}

	public bool GetIsReadOnly()
	{
		return isReadOnly;
	}

	public void SetIsReadOnly(bool value)
	{
		isReadOnly = value;
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	public void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	public bool GetIsHidden()
	{
		return isHidden;
	}

	public void SetIsHidden(bool value)
	{
		isHidden = value;
	}

	public bool GetIsSelected()
	{
		return isSelected;
	}

	public void SetIsSelected(bool value)
	{
		isSelected = value;
	}

	public bool GetIsExpanded()
	{
		return isExpanded;
	}

	public void SetIsExpanded(bool value)
	{
		isExpanded = value;
	}

	public bool GetIsFocused()
	{
		return isFocused;
	}

	public void SetIsFocused(bool value)
	{
		isFocused = value;
	}

	public bool GetIsChecked()
	{
		return isChecked;
	}

	public void SetIsChecked(bool value)
	{
		isChecked = value;
	}

	public bool GetIsSealed()
	{
		return isSealed;
	}

	public void SetIsSealed(bool value)
	{
		isSealed = value;
	}

	public bool GetIsDirty()
	{
		return isDirty;
	}

	public void SetIsDirty(bool value)
	{
		isDirty = value;
	}

	public bool GetIsValid()
	{
		return isValid;
	}

	public void SetIsValid(bool value)
	{
		isValid = value;
	}

	public int GetOffset()
	{
		return offset;
	}

	public void SetOffset(int value)
	{
		offset = value;
	}

	public int GetLength()
	{
		return length;
	}

	public void SetLength(int value)
	{
		length = value;
	}

	public byte[] GetPayload()
	{
		return payload;
	}

	public void SetPayload(byte[] value)
	{
		payload = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}

	public string GetTag()
	{
		return tag;
	}

	public void SetTag(string value)
	{
		tag = value;
	}

	public System.Collections.Generic.Dictionary<string, string> GetAttributes()
	{
		return attributes;
	}

	public System.Collections.Generic.Dictionary<string, string> GetStyles()
	{
		return styles;
	}

	public System.Collections.Generic.Dictionary<string, string> GetMetadata()
	{
		return metadata;
	}

	public System.Collections.Generic.Dictionary<string, string> GetHeaders()
	{
		return headers;
	}

	public System.Collections.Generic.Dictionary<string, string> GetVariables()
	{
		return variables;
	}

	public int GetQuality()
	{
		return quality;
	}

	public void SetQuality(int value)
	{
		// Both bounds are allowed: 0 and 100 are stored, while -1 or 101 throws ArgumentException
		// and leaves the old quality in place.
		if (value < 0 || value > 100)
		{
			throw new System.ArgumentException(StringDecoder2.GetString(1580704460));
		}

		quality = value;
	}
}
[Register]
internal sealed class EmptyResolver : ListBackedPropertyHost
{
	internal override ElementBase ResolveValue(ref ExpressionContext.NodeEnumerator enumerator)
	{
		// Every resolution yields null regardless of the enumerator's contents; visitors see this
		// node through VisitKeyword.
		return null;
	}

	protected internal override object Accept(NodeVisitor visitor)
	{
		return visitor.VisitKeyword(this);
	}
}
/// <summary>
/// Key with value equality over Index and Arguments; GetHashCode and Equals use the same two
/// values, so equal keys hash alike.
/// </summary>
internal sealed class CompositeKey : Node8
{
	public readonly int Index;
	public readonly DynamicArray<object> Arguments;
	public CompositeKey(int index, DynamicArray<object> arguments) : base(2)
	{
		Index = index;
		Arguments = arguments;
	}

	public override DynamicArray<object> GetArguments()
	{
		// Builds a new two-element array on each call, so changes to it do not reach the key.
		return new DynamicArray<object>(new object[] { Index, Arguments });
	}

	public override string GetName()
	{
		return StringDecoder2.GetString(1579334176);
	}

	public override int GetHashCode()
	{
		int seed = 2;

		// Seed 2 is mixed with Index and Arguments in that order.
		return Signature2.ComputeHash(seed, new object[] { Index, Arguments });
	}

	public override bool Equals(object obj)
	{
		// A reference match short-circuits; otherwise a non-CompositeKey argument, null included,
		// is unequal.
		if (this == obj)
		{
			return true;
		}

		CompositeKey other = obj as CompositeKey;
		if (other == null)
		{
			return false;
		}

		if (!TypeHelper.AreEqual<object>(Index, other.Index))
		{
			return false;
		}

		if (!TypeHelper.AreEqual<object>(Arguments, other.Arguments))
		{
			return false;
		}

		return true;
	}

	public override string GetDisplayName()
	{
		return Signature2.FormatCall(StringDecoder2.GetString(1579334176), new object[] { Index, Arguments });
	}
}
[Serializable]
internal sealed class VisitableWrapper : ElementBase5
{
	private TypeNode inner;
	public VisitableWrapper(TypeNode node)
	{
		SetInner(node);
	}

	public TypeNode GetInner()
	{
		return inner;
	}

	public void SetInner(TypeNode node)
	{
		inner = node;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		visitor.VisitField(this);
	}
}
internal static class UnitMath
{
	public static bool AreEqual(double first, double second)
	{
		// Values within a tolerance of 1 count as equal, so this is a coarse comparison rather
		// than an exact one.
		return CommonHelpers.IsWithinTolerance(first, second, 1d);
	}

	public static double Measure(IDocumentNode3 node, GlyphInfo glyph)
	{
		// The glyph must be a SymbolKey, or an exception naming the node's Author() is thrown.
		// Fonts and sessions are measured by the key's raw code; a metadata provider measures the
		// glyph itself. Any other node type gives -1.
		SymbolKey key = glyph as SymbolKey;
		if (key is null)
		{
			throw new System.Exception(string.Format(StringDecoder2.GetString(1581145159), node.Author()));
		}

		if (node is OpenTypeFont)
		{
			return Measure(node as OpenTypeFont, (int)key.GetRawValue());
		}

		if (node is ScriptSession)
		{
			return Measure(node as ScriptSession, (int)key.GetRawValue());
		}

		if (node is MetadataProvider3)
		{
			return MeasureFromSource(node as MetadataProvider3, glyph);
		}

		return -1;
	}

	public static double Measure(ScriptSession session, int code)
	{
		// A locked session reads a stored weight by code; otherwise the width comes from the glyph
		// the code maps to.
		if (session.IsLocked())
		{
			return session.GetWeight(code);
		}

		return session.GetGlyph((uint)code).GetWidth();
	}

	public static double Measure(OpenTypeFont font, int code)
	{
		return font.FontSet().MeasureAngle(new SymbolKey((uint)code));
	}

	internal static double MeasureFromSource(MetadataProvider3 source, GlyphInfo glyph)
	{
		return source.FontSet().MeasureAngle(glyph);
	}

	public static double MeasureRate(ScriptSession session, uint code)
	{
		double width = Measure(session, (int)code);

		// A width within 0.1 of -1 is treated as "no width" and returned unscaled. Otherwise it is
		// scaled to 1000 units per em: width 1024 with 2048 units per em gives 500.
		if (!CommonHelpers.IsWithinTolerance(width, -1d, 0.1))
		{
			width = width * 1000 / GetUnitsPerEm(session, session.Encoding().Lookup(code));
		}

		return width;
	}

	private static uint GetUnitsPerEm(IDocumentNode3 node, GlyphInfo glyph)
	{
		if (node is ScriptSession)
		{
			MetricsProvider2 metrics = node.FontSet() as MetricsProvider2;
			// A session's units per em is the reciprocal of the owner's scale, truncated to uint:
			// scale 0.001 gives 1000.
			return (uint)(1d / metrics.ResolveOwner(glyph).GetScale());
		}

		return node.FontSet().GetZOrder();
	}

	public static double ConvertToUnits(double value, IDocumentNode3 node)
	{
		// Turns a value in the font's own units into 1000-unit space: 1000 with a factor of 2048
		// gives about 488.28. ConvertFromUnits applies the reverse.
		return value * 1000 / node.FontSet().GetZOrder();
	}

	public static double ConvertFromUnits(double value, IDocumentNode3 node)
	{
		return value * node.FontSet().GetZOrder() / 1000;
	}

	/// <summary>
	/// Fills in only missing widths. For each character inside the element's range whose child
	/// precision is within 0.1 of zero, the glyph is looked up, measured and stored in 1000-unit
	/// space. The child index is the character minus the start index, so 'C' with start 'A' hits
	/// child 2.
	/// </summary>
	public static void ApplyGlyphAdjustments(BoundElement element, string text)
	{
		int i;
		char ch;
		SymbolKey key;
		double width;
		string chars = text;
		for (i = 0; i < chars.Length; i++)
		{
			ch = chars[i];
			if (IsInRange(element, ch))
			{
				int index = ch - element.GetStartIndex();
				if (CommonHelpers.IsWithinTolerance(element.GetChildren()[index].GetSm().Precision(), 0d, 0.1))
				{
					key = element.GetMetrics().Encoding().Lookup(ch) as SymbolKey;
					// A null key or the shared empty key means the character has no glyph, so its
					// entry stays zero.
					if (!(key is null) && !ReferenceEquals(key, SymbolKey.GetEmpty()))
					{
						width = Measure(element.GetMetrics(), (GlyphInfo)key);
						width = ConvertToUnits(width, element.GetMetrics());
						element.GetChildren()[index].GetSm().SetPrecision(width);
					}
				}
			}
		}
	}

	public static bool IsDrawable(IDocumentNode3 node)
	{
		if (node == null)
		{
			return false;
		}

		// Null and every node that is not an OpenTypeFont give false before the default-style
		// check.
		if (!(node is OpenTypeFont))
		{
			return false;
		}

		return CellHelper.IsDefaultStyle(node as OpenTypeFont);
	}

	/// <summary>
	/// Tries the three descriptor streams in fixed order, A, B, then C, and reports Type1, TrueType
	/// or Compact for the first one present. A null host or descriptor, or no stream, leaves kind
	/// as None.
	/// </summary>
	public static PdfStream SelectFace(IFontHost host, out FontKind4 kind)
	{
		kind = FontKind4.None;
		if (host == null)
		{
			return null;
		}

		IDocumentElement descriptor = host.GetDescriptor();
		if (descriptor == null)
		{
			return null;
		}

		PdfStream stream = descriptor.GetChildrenA();
		if (stream != null)
		{
			kind = FontKind4.Type1;
			return stream;
		}

		stream = descriptor.GetChildrenB();
		if (stream != null)
		{
			kind = FontKind4.TrueType;
			return stream;
		}

		stream = descriptor.GetChildrenC();
		if (stream != null)
		{
			kind = FontKind4.Compact;
		}

		return stream;
	}

	/// <summary>
	/// Same A, B, C order without reporting the kind; a null host also gives null even though only
	/// the descriptor is read.
	/// </summary>
	public static PdfStream SelectFace(IFontHost host, IDocumentElement descriptor)
	{
		if (host == null || descriptor == null)
		{
			return null;
		}

		PdfStream stream = descriptor.GetChildrenA();
		if (stream != null)
		{
			return stream;
		}

		stream = descriptor.GetChildrenB();
		if (stream != null)
		{
			return stream;
		}

		return descriptor.GetChildrenC();
	}

	public static IDocumentNode3 LoadFont(PdfStream stream, FontKind4 kind)
	{
		// Only TrueType streams are loaded; any other kind, or any exception while parsing the
		// data, gives null.
		if (kind != FontKind4.TrueType)
		{
			return null;
		}

		try
		{
			return PdfElement.FromSource(FontFile2.Load(new ResettableStreamSource(stream.GetData()), FontFormat.TrueType));
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	public static bool IsInRange(BoundElement element, uint code)
	{
		// Both ends of the element's range are inclusive.
		return code >= element.GetStartIndex() && code <= element.GetEndIndex();
	}

	public static double ReadNumber(IFontHost host)
	{
		// A missing descriptor or a missing value reads as 0 instead of throwing.
		if (host.GetDescriptor() == null)
		{
			return 0;
		}

		INumericValue value = host.GetDescriptor().GetBorderLeft();
		if (value == null)
		{
			return 0;
		}

		return Convert.ToDouble(value.GetSm().Precision());
	}
}
internal sealed class ItemStore
{
	/// <summary>
	/// Both lists are created once and returned by reference, so callers fill them directly.
	/// </summary>
	private System.Collections.Generic.List<LabelSettings> primaryItems = new System.Collections.Generic.List<LabelSettings>();
	private System.Collections.Generic.List<EntryCollection> secondaryItems = new System.Collections.Generic.List<EntryCollection>();
	public ItemStore()
	{
	}

	public System.Collections.Generic.List<LabelSettings> GetPrimaryItems()
	{
		return primaryItems;
	}

	public System.Collections.Generic.List<EntryCollection> GetSecondaryItems()
	{
		return secondaryItems;
	}
}
