/*
 * These types have no shared state; they are separate helpers that each follow their own pattern.
 * Several follow copy-on-change or lazy patterns: PropertyAccessor returns itself unless an input
 * differs, EmbeddedFontSource loads its font bytes once under a lock, and FontCache2 rebuilds a
 * single-glyph TrueType font into new settings and stores them in a static dictionary keyed by
 * family name. MatrixCommand runs on an operand stack: the opening instance saves scope and
 * binding state, then pushes a closing instance and a procedure, and the closing instance undoes
 * that state. StructureElementFactory picks an element class from a kind that the root's role map
 * may translate.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml;
using DraneZo.Structure;

/// <summary>
/// Declared type, abstract flag and value source are set once in the constructor, so a change
/// yields a new instance through GetOrCreate rather than a mutation.
/// </summary>
internal sealed class PropertyAccessor : ContextualHandler
{
	private ReadOnlyArray<DecoratorNode> valueSource;

	private ListBackedPropertyHost declaredType;

	private bool isAbstract;

	public PropertyAccessor(ListBackedPropertyHost host, bool isLoaded, ListBackedPropertyHost newDeclaredType, bool newIsAbstract, ReadOnlyArray<DecoratorNode> newValueSource)
		: base(NodeKind5.AccessorProperty, MemberKind.Property, host, isLoaded)
	{
		SetDeclaredType(newDeclaredType);
		SetIsAbstract(newIsAbstract);
		valueSource = newValueSource;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetDeclaredType()
	{
		return declaredType;
	}

	private void SetDeclaredType(ListBackedPropertyHost newDeclaredType)
	{
		declaredType = newDeclaredType;
	}

	/// <summary>
	/// The declared type doubles as the handler the base class asks for.
	/// </summary>
	protected override ListBackedPropertyHost CreateHandler()
	{
		return GetDeclaredType();
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal bool GetIsAbstract()
	{
		return isAbstract;
	}

	private void SetIsAbstract(bool newIsAbstract)
	{
		isAbstract = newIsAbstract;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ReadOnlyArray<DecoratorNode> GetValueSource()
	{
		return valueSource;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private PropertyAccessor Create(ReadOnlyArray<DecoratorNode> newValueSource, ListBackedPropertyHost host, ListBackedPropertyHost newDeclaredType)
	{
		// The loaded and abstract flags come from this instance, so only the three passed values
		// can differ in the copy.
		return new PropertyAccessor(host, IsLoaded(), newDeclaredType, GetIsAbstract(), newValueSource);
	}

	internal override ElementBase ResolveInto(ref ExpressionContext.NodeEnumerator enumerator)
	{
		// The enumerator receives the value source items, then the stream, then the declared type.
		return enumerator.NextListOptionalLast<DecoratorNode>(GetValueSource(), (ElementBase)GetStream(), (ElementBase)GetDeclaredType());
	}

	protected internal override object Accept(NodeVisitor visitor)
	{
		return visitor.VisitNode(this);
	}

	public PropertyAccessor GetOrCreate(ReadOnlyArray<DecoratorNode> newValueSource, ListBackedPropertyHost host, ListBackedPropertyHost newDeclaredType)
	{
		// Value sources are compared item by item, while host and declared type are compared by
		// reference, so an equal but distinct object still forces a new instance. When all three
		// match, this same instance is returned, and callers can detect "no change" by reference
		// equality.
		if (!newValueSource.SameItems(GetValueSource()) || (object)host != (object)GetStream() || (object)newDeclaredType != (object)GetDeclaredType())
		{
			return Create(newValueSource, host, newDeclaredType);
		}
		return this;
	}
}
[ComVisible(true)]
[ScopeAttribute(ElementKind.Quantity)]
internal abstract class ValueFormatter2 : Quantity2
{
	public override string ToString()
	{
		// Both methods share one format string: ToString fills it with the raw amount and token,
		// while FormatValue fills it with the amount converted to the given kind and the kind
		// itself.
		return string.Format(Resources2.Culture, StringDecoder2.GetString(1580699451), GetAmount(), Token());
	}

	internal string FormatValue(TagKind kind)
	{
		return string.Format(Resources2.Culture, StringDecoder2.GetString(1580699451), ConvertTo(kind), kind);
	}
}
/// <summary>
/// Exposes a font held as a manifest resource of the executing assembly, reading its bytes on the
/// first GetDeclaration call and reusing them afterwards.
/// </summary>
internal sealed class EmbeddedFontSource : INamespaceInfo
{
	private readonly object syncRoot;

	private readonly FontFormat style;

	private readonly string fileName;

	private readonly string resourceName;

	private volatile FontFile2 font;

	private readonly string fontName;

	public EmbeddedFontSource(string fontName, FontFormat style, string fileName, string resourceName)
	{
		this.fontName = fontName;
		this.style = style;
		this.fileName = fileName;
		this.resourceName = resourceName;
		syncRoot = new object();
	}

	public string GetPrefix()
	{
		return fontName;
	}

	public string GetNamespaceUri()
	{
		// No namespace is associated, so the URI is empty and the prefix is the font name.
		return string.Empty;
	}

	public FontFile2 GetDeclaration()
	{
		// The unlocked check skips the lock once the font exists, and the second check inside the
		// lock stops two threads that both saw null from each building a font. The field is
		// volatile so a reader outside the lock sees the published reference.
		if (font == null)
		{
			object obj = syncRoot;
			bool lockTaken = false;
			try
			{
				// lockTaken is set by Enter itself, so the finally block exits the monitor only if
				// it was really entered.
				Monitor.Enter(obj, ref lockTaken);
				if (font == null)
				{
					font = new FontFile2(GetPrefix(), string.Empty, style, new ResourceKey5(fileName, (StreamSource2)new ByteArrayStream2(ReadResource(resourceName))));
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(obj);
				}
			}
		}
		return font;
	}

	private static byte[] ReadResource(string resourceName)
	{
		byte[] result;
		Assembly executingAssembly = Assembly.GetExecutingAssembly();
		using (Stream stream = Environment2.OpenResource(resourceName, StringDecoder2.GetString(1581210390), executingAssembly))
		{
			// The buffer is sized from the stream length, so the resource stream must report its
			// Length.
			result = new byte[stream.Length];
			stream.Read(result, 0, result.Length);
		}
		return result;
	}
}
internal sealed class ResourceSlots
{
	private readonly INamedValueMap map;

	private readonly IMutableNodeList firstSlot;

	private readonly IMutableNodeList secondSlot;

	/// <summary>
	/// For each of the two keys, an existing entry's list is reused, or a new array node is created
	/// and stored under that key, so both keys exist in the map after construction. Creating a node
	/// casts the map to DocumentContext, which throws InvalidCastException if the map is not one.
	/// </summary>
	public ResourceSlots(INamedValueMap fs)
	{
		map = fs;
		if (map.ContainsKey(StringDecoder2.GetString(1581156606)))
		{
			firstSlot = map[StringDecoder2.GetString(1581156606)].GetSdl();
		}
		else
		{
			firstSlot = new JsonArrayNode((DocumentContext)map);
			map.SetChild(StringDecoder2.GetString(1581156606), (IStreamObject)firstSlot);
		}
		if (map.ContainsKey(StringDecoder2.GetString(1580232083)))
		{
			secondSlot = map[StringDecoder2.GetString(1580232083)].GetSdl();
		}
		else
		{
			secondSlot = new JsonArrayNode((DocumentContext)map);
			map.SetChild(StringDecoder2.GetString(1580232083), (IStreamObject)secondSlot);
		}
	}

	public IMutableNodeList GetFirstSlot()
	{
		return firstSlot;
	}

	public IMutableNodeList GetSecondSlot()
	{
		return secondSlot;
	}
}
internal sealed class BooleanOption : DashedRenderBase
{
	/// <summary>
	/// Starts disabled until SetEnabled is called.
	/// </summary>
	private bool enabled = false;

	public BooleanOption()
	{
	}

	internal override string Title()
	{
		return StringDecoder2.GetString(1580217585);
	}

	internal override ImageKind2 CreateRenderer()
	{
		return ImageKind2.Toggle;
	}

	public bool GetEnabled()
	{
		bool result = enabled;
		return result;
	}

	public void SetEnabled(bool a)
	{
		enabled = a;
	}
}
/// <summary>
/// Before FromXml or SetNodes runs, GetNodes returns null.
/// </summary>
internal sealed class ChildNodeCollection
{
	private XmlLoader[] nodes;

	internal XmlLoader[] GetNodes()
	{
		return nodes;
	}

	internal void SetNodes(XmlLoader[] a)
	{
		nodes = a;
	}

	internal static ChildNodeCollection FromXml(XmlNode a)
	{
		ChildNodeCollection collection = new ChildNodeCollection();
		Load(a, collection);
		return collection;
	}

	/// <summary>
	/// Only child nodes whose local name matches the decoded name, ignoring case, are loaded, in
	/// document order. A node with no matching children yields an empty array rather than null.
	/// </summary>
	private static void Load(XmlNode a, ChildNodeCollection b)
	{
		List<XmlLoader> list = new List<XmlLoader>();
		foreach (XmlNode childNode in a.ChildNodes)
		{
			if (childNode.LocalName.Equals(StringDecoder2.GetString(1580953277), StringComparison.OrdinalIgnoreCase))
			{
				list.Add(XmlLoader.FromXml6(childNode));
			}
		}
		b.SetNodes(list.ToArray());
	}
}
internal sealed class DataEventArgs : EventArgs
{
	public GlyphInfo Payload;

	public DataEventArgs(GlyphInfo payload)
	{
		Payload = payload;
	}
}
internal sealed class FillColorOperator : GuardedOperation
{
	protected override void Execute()
	{
		// The context must be a WeightedItem2; otherwise the as-cast gives null and the next line
		// throws NullReferenceException. The weight is narrowed to float before being set as the
		// fill.
		WeightedItem2 item = GetContext() as WeightedItem2;
		GetState().SetFill((float)item.GetWeight());
	}
}
[Serializable]
internal sealed class MatrixCommand : ItemProvider2
{
	/// <summary>
	/// Separates the two roles: the opening instance runs as the operator, and the closing instance
	/// it pushes restores state afterwards.
	/// </summary>
	private bool isClosing;

	private Matrix matrix;

	private MatrixCommand(bool closing, Matrix newMatrix)
	{
		isClosing = closing;
		matrix = newMatrix;
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581233316);
	}

	public override bool Process(ExecutionContext context)
	{
		// Pops the binding copy pushed on the opening path, applies the stored matrix if one was
		// read, restores the saved scope and pops the timestamp.
		if (isClosing)
		{
			context.GetBindingTable().Pop();
			if (matrix != null)
			{
				context.GetCurrentScope().SetMatrix(matrix);
			}
			context.GetCurrentScope().Restore();
			context.PopTimestamp();
			return true;
		}
		// The top operand must be an array, either the procedure itself or a six-number matrix.
		if (!context.IsTopOfType(typeof(ArrayNode)))
		{
			ProtocolMessage.SendError(context, new NameOnlyHandler());
			return true;
		}
		ArrayNode value = context.PeekAnb();
		Matrix operandMatrix = null;
		// A six-element array is read as matrix operands, and the procedure must then be the array
		// beneath it. If converting to floats throws InvalidCastException, operandMatrix stays
		// null and the six-element array itself is taken as the procedure.
		if (value.Count() == 6)
		{
			try
			{
				float[] array = value.ToFloatArray();
				operandMatrix = new Matrix(array[0], array[1], array[2], array[3], array[4], array[5]);
				context.Pop();
				if (!context.IsTopOfType(typeof(ArrayNode)))
				{
					ProtocolMessage.SendError(context, new NameOnlyHandler());
					return true;
				}
				value = context.PeekAnb();
			}
			catch (InvalidCastException)
			{
			}
		}
		context.Pop();
		context.GetCurrentScope().Save();
		// Pushes a copy of the current top binding, so definitions made while the procedure runs
		// land in the copy that the closing Pop discards.
		context.GetBindingTable().Append(context.GetBindingTable().Peek());
		ArrayNode procedure = (ArrayNode)value.CloneMessage();
		procedure.Disable();
		// The closing command is appended before the procedure, so the procedure ends up above it
		// on the view.
		context.GetValueStackView().Pop();
		((ObjectArrayList)context.GetValueStackView()).Append(new MatrixCommand(closing: true, operandMatrix));
		((ObjectArrayList)context.GetValueStackView()).Append(procedure);
		return false;
	}
}
internal sealed class PlaceholderOperation : ReportElement
{
	public override string ElementName()
	{
		return StringDecoder2.GetString(1580656605);
	}

	/// <summary>
	/// Only the end step does work, loading bindings for this element; begin and content emit
	/// nothing.
	/// </summary>
	public override void EmitEnd()
	{
		LoadBindings(this);
	}

	public override void EmitContent(LayoutNode6 node)
	{
	}

	public override void EmitBegin(LayoutNode6 node)
	{
	}
}
internal sealed class StructureElementFactory
{
	/// <summary>
	/// A null kind yields a root element, text kinds yield TextElement, the figure kind yields
	/// FigureElement, and any other kind yields StructElement.
	/// </summary>
	internal static Element CreateElement(INamedValueMap attributes, Element parent)
	{
		string kind = ResolveKind(attributes, parent);
		if (kind == null)
		{
			// A missing kind means the root element. ResolveKind reads the role map of the root
			// at the top of each later element's parent chain.
			return new RootElement(attributes, parent);
		}
		if (IsTextKind(kind))
		{
			return new TextElement(attributes, parent);
		}
		if (IsFigureKind(kind))
		{
			return new FigureElement(attributes, parent);
		}
		return new StructElement(attributes, parent);
	}

	/// <summary>
	/// Applies the same kind rule as the attribute overload, reading attributes from the channel
	/// state.
	/// </summary>
	internal static Element CreateElement(IChannelState localData, Element parent)
	{
		string kind = ResolveKind(localData.GetAttributes(), parent);
		if (kind == null)
		{
			return new RootElement(localData, parent);
		}
		if (IsTextKind(kind))
		{
			return new TextElement(localData, parent);
		}
		if (IsFigureKind(kind))
		{
			return new FigureElement(localData, parent);
		}
		return new StructElement(localData, parent);
	}

	private static string ResolveKind(INamedValueMap attributes, Element parent)
	{
		RootElement rootElement = null;
		// The loop overwrites rootElement at every step, so it ends as the outermost ancestor if
		// that ancestor is a RootElement, and null otherwise, even when an intermediate ancestor
		// is one.
		for (Element element = parent; element != null; element = element.GetParent())
		{
			rootElement = element as RootElement;
		}
		string text = (attributes.ContainsKey(StringDecoder2.GetString(1580566002)) ? attributes[StringDecoder2.GetString(1580566002)].ToString() : null);
		// The raw attribute value is replaced by its role-map entry when the map yields one. For
		// example, if the map sends "X" to "P", an element with kind "X" is built as a
		// TextElement.
		string text2 = ((text != null && rootElement != null && rootElement.GetRoleMap() != null) ? rootElement.GetRoleMap()[text] : null);
		return (text2 != null) ? text2 : text;
	}

	private static bool IsTextKind(string kind)
	{
		// All comparisons are exact and case-sensitive: two literal kinds plus seven decoded ones.
		return kind == "H" || kind == "P" || kind == StringDecoder2.GetString(1580727584) || kind == StringDecoder2.GetString(1581166424) || kind == StringDecoder2.GetString(1580487005) || kind == StringDecoder2.GetString(1580727573) || kind == StringDecoder2.GetString(1580678151) || kind == StringDecoder2.GetString(1581116649) || kind == StringDecoder2.GetString(1581092762);
	}

	private static bool IsFigureKind(string kind)
	{
		return kind == StringDecoder2.GetString(1581089725);
	}
}
internal sealed class ImageDataWrapper
{
	private readonly AsnElement subjectElement;

	internal readonly CertificateStructure source;

	/// <summary>
	/// Reading the subject eagerly means any exception during construction is rethrown as
	/// ErrorCodeException with the original message formatted in.
	/// </summary>
	internal ImageDataWrapper(CertificateStructure from)
	{
		source = from;
		try
		{
			subjectElement = from.subject;
		}
		catch (Exception ex)
		{
			throw new ErrorCodeException(string.Format(StringDecoder2.GetString(1581077024), ex.Message));
		}
	}

	internal bool HasMarker()
	{
		// True when the first byte of the encoded flag content is 0xFF. Empty content throws
		// IndexOutOfRangeException.
		return source.flag.EncodeContent()[0] == byte.MaxValue;
	}

	internal RangeSpec GetHeader()
	{
		return source.validity;
	}

	internal AsnElement GetGlyphTable()
	{
		return subjectElement;
	}

	internal string GetFontName()
	{
		return source.algorithm.ToString();
	}

	internal BindingResult GetMetrics()
	{
		// The integer content of the version is converted directly to BindingResult.
		return (BindingResult)source.version.ReadIntegerContent();
	}

	internal Operand2 GetFlags()
	{
		return source.basicConstraints;
	}

	internal BindingResult GetUnicodeRange()
	{
		// A missing keyUsage yields a default BindingResult instead of reading content.
		if (source.keyUsage != null)
		{
			return new BindingResult((uint)source.keyUsage.ReadIntegerContent());
		}
		return new BindingResult();
	}

	internal byte[] GetStreamBytes()
	{
		// Reads keyUsage without a null check, so keyUsage must be present.
		return source.keyUsage.EncodeContent();
	}

	internal AsnElement GetNameRecords()
	{
		return source.serialNumber.Items;
	}

	internal string GetFamilyName()
	{
		// Returns the first item's object identifier, or an empty string when there are no items.
		if (source.serialNumber.Items.GetChildCount() != 0L)
		{
			return source.serialNumber.Items[0].DecodeObjectIdentifier();
		}
		return string.Empty;
	}

	internal byte[] GetLocaTable()
	{
		return source.serialNumber.RawBytes;
	}

	internal byte[] GetDirectoryBytes()
	{
		return source.ToAsn1().GetEncodedBytes();
	}
}
internal sealed class ContentOperationWrapper : ModelBase
{
	/// <summary>
	/// Sets the inherited name and target and marks the wrapper active; both overrides below do
	/// nothing.
	/// </summary>
	public ContentOperationWrapper(string newName, ReportElement newTarget)
	{
		name = newName;
		target = newTarget;
		isActive = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element)
	{
	}

	public override void Refresh()
	{
	}
}
internal sealed class FontCache2
{
	/// <summary>
	/// The dictionary is shared by every caller in the process and is locked on itself in both
	/// accessors.
	/// </summary>
	private static Dictionary<string, ItemSettings> cache = new Dictionary<string, ItemSettings>();

	/// <summary>
	/// Returns null on a miss rather than throwing.
	/// </summary>
	internal static ItemSettings GetCached(string key)
	{
		ItemSettings result;
		lock (cache)
		{
			if (cache.ContainsKey(key))
			{
				result = cache[key];
			}
			else
			{
				result = null;
			}
		}
		return result;
	}

	internal static void AddToCache(string key, ItemSettings settings, GraphicsElement tracker)
	{
		// When the key is already present, the entry with more glyphs wins. For example, cached 40
		// glyphs against new 120 glyphs keeps the 120. Equal counts keep the existing entry. The
		// dictionary is static and locked on each access.
		lock (cache)
		{
			if (!cache.ContainsKey(key))
			{
				cache.Add(key, settings);
				return;
			}
			ItemSettings existing = cache[key];
			if (existing.GetGlyphs().GetCount() < settings.GetGlyphs().GetCount())
			{
				cache[key] = settings;
			}
		}
	}

	internal static TextFont LoadFont(FontWrapper font, IStringFormatter2 formatter, GraphicsElement tracker)
	{
		TextFont textFont = font.GetGlyphMetrics();
		if (textFont == null)
		{
			return null;
		}
		int glyphCount = font.GlyphCount();
		string familyName = font.FamilyName();
		// The rebuild path runs only for a font with exactly one glyph whose source has the named
		// child element. Every other font falls through and keeps its glyph metrics.
		bool isSimpleTrueType = glyphCount == 1 && font.GetSource().GetChildTable(StringDecoder2.GetString(1580571656)).GetElement(StringDecoder2.GetString(1580208329)) != null;
		if (isSimpleTrueType)
		{
			// A cached entry for the family skips the rebuild and just registers the stored
			// settings.
			ItemSettings settings = GetCached(familyName);
			if (settings != null)
			{
				return RegisterFont(font, settings);
			}
			OpenTypeFont sourceFont = LoadOpenTypeFont(textFont, familyName);
			float version = sourceFont.GetTables().GetHeadTable().GetVersion();
			// Only head table versions 2 and 4 are rebuilt; any other version returns the original
			// metrics without caching.
			if (version != 2f && version != 4f)
			{
				return textFont;
			}
			// The copy starts from the source font, and the vertical metrics are then copied over
			// explicitly.
			OpenTypeFont newFont = (OpenTypeFont)OpenTypeFont.CreateCopy((PdfElement)sourceFont, new ToggleState4(true));
			newFont.FontSet().SetAscent(sourceFont.FontSet().GetAscent());
			newFont.FontSet().SetDescent(sourceFont.FontSet().GetDescent());
			newFont.FontSet().SetLineGap(sourceFont.FontSet().GetLineGap());
			newFont.FontSet().SetCapHeight(sourceFont.FontSet().GetCapHeight());
			newFont.FontSet().SetXHeight(sourceFont.FontSet().GetXHeight());
			// The family name becomes the author, and the family, unique id and description name
			// entries are set from it.
			newFont.SetAuthor(familyName);
			newFont.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.FontFamily, newFont.Author());
			newFont.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.UniqueId, newFont.Author());
			newFont.GetTables().GetNameTable().SetResource(ResourceTable3.ResourceId.Description, familyName);
			// Walks codes 0 to 255, skipping codes with no name or the excluded name. Each
			// remaining glyph is looked up in the source by name, appended to the new font, and
			// mapped to the character the formatter gives for that name.
			for (int i = 0; i < 256; i++)
			{
				string glyphName = formatter.NameForCode(i);
				if (glyphName != null && !glyphName.Equals(StringDecoder2.GetString(1580668227)))
				{
					char code = formatter.LookupChar(glyphName);
					ShapeContainer glyph = sourceFont.GetGlyph(new LabelValue2(glyphName));
					ushort glyphIndex = newFont.AddGlyphRecord(glyph);
					newFont.Encoding().MapGlyph(glyphIndex, code);
				}
			}
			using (MemoryStream memoryStream = new MemoryStream())
			{
				// The rebuilt font is saved to memory and read back into settings. The settings
				// are cached under the family name before registration, so the next call for that
				// family takes the cached path.
				newFont.Save((Stream)memoryStream);
				StreamSourceBase fontSource = new ByteArrayStream(memoryStream.ToArray());
				TrueTypeFontReader reader = new TrueTypeFontReader();
				settings = reader.Read3(fontSource, newFont.Author());
				AddToCache(familyName, settings, tracker);
				textFont = RegisterFont(font, settings);
			}
		}
		else
		{
			textFont = font.GetGlyphMetrics();
		}
		return textFont;
	}

	internal static TextFont RegisterFont(FontWrapper font, ItemSettings settings)
	{
		// Size and style come from the wrapper's existing metrics, while glyph data comes from the
		// new settings, and the result is applied back to the wrapper.
		TextFont textFont = new TextFont(font.GetGlyphMetrics().GetSize(), font.GetGlyphMetrics().GetStyle(), settings);
		font.ApplyFontInfo(textFont);
		return textFont;
	}

	internal static Dictionary<char, CodeRange> BuildGlyphMap(IStringFormatter2 formatter, ConfigTable glyphs)
	{
		Dictionary<char, CodeRange> dictionary = new Dictionary<char, CodeRange>();
		// Uses the same 0 to 255 walk and skip rule as LoadFont. Dictionary.Add throws
		// ArgumentException if two codes resolve to the same character.
		for (int i = 0; i < 256; i++)
		{
			string text = formatter.NameForCode(i);
			if (text != null && !text.Equals(StringDecoder2.GetString(1580668227)))
			{
				char key = formatter.LookupChar(text);
				CodeRange range = ((TransformedShape)(object)glyphs.GetElement(text)).Source();
				dictionary.Add(key, range);
			}
		}
		return dictionary;
	}

	private static OpenTypeFont LoadOpenTypeFont(TextFont textFont, string fontName)
	{
		byte[] data = null;
		// Bytes come from a memory-backed or file-backed session; for any other session kind, data
		// stays null and is passed on as is.
		if ((object)textFont.GetFont().GetSession() is ByteArrayStream)
		{
			using (MemoryStream memoryStream = textFont.GetFont().GetSession().OpenStream() as MemoryStream)
			{
				data = memoryStream.ToArray();
			}
		}
		else if ((object)textFont.GetFont().GetSession() is FileStreamSource2)
		{
			using (FileStream fileStream = textFont.GetFont().GetSession().OpenStream() as FileStream)
			{
				data = new byte[fileStream.Length];
				// Seeks to the start so the read covers the whole file whatever the stream's
				// current position.
				fileStream.Seek(0L, SeekOrigin.Begin);
				fileStream.Read(data, 0, data.Length);
			}
		}
		FontFile2 fontFile = new FontFile2(fontName, FontFormat.TrueType, StringDecoder2.GetString(1580698067), (StreamSource2)new ByteArrayStream2(data));
		return (OpenTypeFont)PdfElement.FromSource(fontFile);
	}

	public static bool IsStandardFont(string name)
	{
		// Compares against seven decoded names exactly and case-sensitively. A null name throws
		// NullReferenceException.
		return name.Equals(StringDecoder2.GetString(1580208336)) || name.Equals(StringDecoder2.GetString(1580719029)) || name.Equals(StringDecoder2.GetString(1580665056)) || name.Equals(StringDecoder2.GetString(1580208353)) || name.Equals(StringDecoder2.GetString(1580208374)) || name.Equals(StringDecoder2.GetString(1580208263)) || name.Equals(StringDecoder2.GetString(1580208276));
	}
}
