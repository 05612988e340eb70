/*
 * Turns text into glyph runs for a font program and selects fonts for text drawing, next to
 * several small resource, serialization and visitor helpers. FontRunBuilder parses a string into
 * glyphs, wraps each glyph with its position, and passes itself to the TextRunResult as the
 * resolver that is later asked whether a GSUB feature may apply to a glyph. FontOperator reads a
 * font name and size from its operands. When applied, it resolves that name against the current
 * resource dictionary, loading and caching a font node when none is attached, and then writes the
 * font and size into the text state. The remaining classes expose a fixed name or a byte array as
 * resource and metadata entries, or hold plain counters.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class FontRunBuilder : IOpenTypeResolver
{
    private readonly FontProgram fontProgram;

    private FontResourceInfo resourceInfo;

    private string fontName;

    /// <summary>
    /// Initializes a new instance of the <see cref="FontRunBuilder" /> class.
    /// </summary>
    /// <param name="fontProgram">The font program.</param>
    /// <param name="pdfFontName">The font name.</param>
    /// <param name="stringEncoding">The font resource information.</param>
    public FontRunBuilder(FontProgram fontProgram, string pdfFontName, FontResourceInfo stringEncoding)
    {
        this.fontProgram = fontProgram;
        fontName = pdfFontName;
        resourceInfo = stringEncoding;
    }

    public TextRunResult ResolveResource(string value, SubsetSettings info)
    {
        // The parse result carries two parallel arrays, fvlt and fvlr; both are indexed by the
        // same glyph position below.
        GlyphParser.GlyphParseResult substitutedString = new GlyphParser().fvir(value, fontProgram.fxya());
        List<GlyphInfo> listGlyphInfo = new List<GlyphInfo>();
        int index;
        GlyphInfo glyph;

        for (index = 0; index < substitutedString.fvlt().Length; index++)
        {
            // Indexes fvlr with the loop counter bounded by fvlt's length, so a shorter fvlr
            // throws IndexOutOfRangeException.
            glyph = new GlyphInfo(fontProgram.fxya().__nd71272e843555ad4c407e3f5().__n57e689ef41f9e2e6fd5a7428(substitutedString.fvlt()[index]), (ulong)substitutedString.fvlr()[index]);
            // Stores the glyph's position in the run.
            glyph.cemq = index;
            listGlyphInfo.Add(glyph);
        }

        // Keeps the caller's felp and felr but replaces the count with the glyph count; for
        // example, 5 input characters parsed into 3 glyphs give 3.
        SubsetSettings encodedSubstitutedString = new SubsetSettings(info.felp, substitutedString.fvlt().Length, info.felr);

        // Passing this makes the builder the resolver that IsCustomSubstitutionsTableEnabled is
        // called on.
        return new TextRunResult(listGlyphInfo, info, substitutedString.fvlt(), encodedSubstitutedString, fontName, resourceInfo, this);
    }

    /// <summary>
    /// Returns false only for GSUB, the one table name from the string table, and a glyph whose
    /// flags have the 4 bit set: flags 6 gives ~6 &amp; 4 == 0, so false; flags 3 gives true. The
    /// positioning parameter carries the table kind.
    /// </summary>
    public bool IsCustomSubstitutionsTableEnabled(int glyphIndex, string tableName, OpenTypeTable positioning)
    {
        OpenTypeTable table = positioning;

        if (table == OpenTypeTable.GSUB)
        {
            // glyphIndex indexes fxxq() directly, so a value outside its range throws.
            if (tableName == StringTable.bcuv(516031986) && (~fontProgram.fxxq()[glyphIndex].cemv() & 4ul) == 0ul)
            {
                return false;
            }
        }

        return true;
    }
}

[Serializable]
internal sealed class SerializationSurrogate : SurrogateBase
{
    /// <summary>
    /// This field is per instance and starts false, so every new instance runs InitializeTypes
    /// exactly once.
    /// </summary>
    private bool initialized;

    public SerializationSurrogate()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetSerializationName()
    {
        return StringTable.bcuv(516309061);
    }

    private void InitializeTypes()
    {
        // Sets the types this surrogate handles.
        arcp = new Type[] { typeof(ArrayMarker), typeof(GlyphSurrogate) };
    }

    public override bool ApplySurrogate(IIndexedTarget target)
    {
        // Hands the target to ErrorRaiser.btsq with fresh default settings and reports success
        // without checking any result.
        ErrorRaiser.btsq(target, new SerializationSettings());
        return true;
    }
}

[Serializable]
internal sealed class VisitorDispatcher : VisitItemAJ
{
    /// <summary>
    /// Double dispatch, so the visitor's overload for this concrete type is the one that runs.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    public override void Accept(IVisitor2 visitor)
    {
        visitor.Visit(this);
    }
}

/// <summary>
/// Eight public counters with no logic of their own; Reset and OnAttach do nothing, so the values
/// survive both calls.
/// </summary>
internal sealed class SegmentCounters : NamedObjectBase
{
    public int Index0;

    public int Index1;

    public int Index2;

    public int Index3;

    public int Index4;

    public int Index5;

    public int Index6;

    public int Index7;

    public SegmentCounters(string attribute, DocumentInfo2 obj)
    {
        // Stores the attribute and the document in the base-class fields.
        eisc = attribute;
        eisa = obj;
    }

    public override void Reset()
    {
    }

    public override void OnAttach(DocumentInfo2 val)
    {
    }
}

internal sealed class FontResourceHolder : ICollectionSource
{
    /// <summary>
    /// Starts with a name from the string table until SetFontName replaces it.
    /// </summary>
    private PdfName2 fontName = new PdfName2(StringTable.bcuv(516027753));

    public FontResourceHolder()
    {
    }

    public PdfName2 GetFontName()
    {
        return fontName;
    }

    public void SetFontName(PdfName2 value)
    {
        fontName = value;
    }

    public MetadataEntry[] GetFirstItems()
    {
        return new MetadataEntry[0];
    }

    public ResourceEntry[] GetResourceEntries()
    {
        // Returns one entry that holds whatever fontName is current when this is called.
        return new ResourceEntry[]
        {
            new ResourceEntry(StringTable.bcuv(516007278), fontName)
        };
    }
}

internal sealed class BinaryPayload : ICollectionSource, ILabelled
{
    private byte[] data;

    internal BinaryPayload(byte[] data)
    {
        this.data = data;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }

    /// <summary>
    /// Converts the data to string.
    /// </summary>
    public string GetLabel()
    {
        // Formats each byte with the string-table format and joins the results; an empty array
        // gives an empty string, and a null array throws in the foreach.
        StringBuilder text = new StringBuilder();
        foreach (byte value in data)
        {
            text.Append(string.Format(StringTable.bcuv(515968138), (object)value));
        }

        return text.ToString();
    }

    public MetadataEntry[] GetFirstItems()
    {
        return new MetadataEntry[]
        {
            new MetadataEntry(StringTable.bcuv(516028386), GetLabel())
        };
    }

    public ResourceEntry[] GetResourceEntries()
    {
        return new ResourceEntry[0];
    }
}

internal struct LookupKeys
{
    /// <summary>
    /// These are static and assignable, so a change is seen by every user.
    /// </summary>
    public static string PrimaryLookupKey = StringTable.bcuv(516325778);

    public static string SecondaryLookupKey = StringTable.bcuv(516325784);
}

internal sealed class FontOperator : TextOperatorBase
{
    private string fontName;

    private double fontSize;

    /// <summary>
    /// The cache belongs to this operator instance and maps name plus formatted width to a loaded
    /// node, so applying the operator again reuses that node.
    /// </summary>
    private AttributeMap<string, IGraphicsNode> fontCache = new AttributeMap<string, IGraphicsNode>();

    public FontOperator(string fontName, double fontSize) : base(OperatorKind.ggvn)
    {
        SetFontName(fontName);
        SetFontSize(fontSize);
    }

    public string GetFontName()
    {
        return fontName;
    }

    private void SetFontName(string value)
    {
        fontName = value;
    }

    public double GetFontSize()
    {
        return fontSize;
    }

    private void SetFontSize(double value)
    {
        fontSize = value;
    }

    protected override void ApplyToContext(MatrixFactory value)
    {
        IElementStyle2 font = ResolveFont(value);

        // Fails when no font resolves, or when the font has no margin and is not a
        // NonEmbeddedFont.
        if (font == null || font.GetMargin() == null && !(font is NonEmbeddedFont))
        {
            throw new InvalidOperationException(StringTable.bcuv(516468398));
        }

        // Sets margin, font and size in that order on the same state object.
        value.ffnu().__na5cb0e186a2993308a519a43().__neec98440dca65c0426e45c17(font.GetMargin());
        value.ffnu().__na5cb0e186a2993308a519a43().__n70b25fdea7cd6314b5adf52a(font);
        value.ffnu().__na5cb0e186a2993308a519a43().__n2028461f8420c82eddfbc068(GetFontSize());
    }

    public IElementStyle2 ResolveFont(MatrixFactory value)
    {
        string text;
        IGraphicsNode graphicsNode = null;
        bool ignoreFontErrors = value.ffoj() != null && value.ffoj().IgnoreResourceFontErrors;
        // A direct lookup by name is tried first.
        IDocumentNode fontNode = value.ffnx().GetMargin().Get(GetFontName());
        if (fontNode == null)
        {
            // One specific name is redirected to another fixed key.
            if (GetFontName() == StringTable.bcuv(516284385))
            {
                fontNode = value.ffnx().GetMargin().Get(StringTable.bcuv(516054477));
            }
            else
            {
                // Otherwise scans every entry for an owner whose name node is hidden and whose
                // next value equals the font name; the first match wins.
                foreach (KeyValuePair<string, IDocumentNode> item in value.ffnx().GetMargin())
                {
                    INamedNodeCollection owner = item.Value.GetOwner2();
                    if (owner == null)
                    {
                        continue;
                    }

                    IDocumentNode nameNode = owner.Get(StringTable.bcuv(516305884));
                    if (nameNode != null && nameNode.IsHidden() && nameNode.GetNamedItem().GetNext() == GetFontName())
                    {
                        fontNode = item.Value;
                        break;
                    }
                }
            }
        }

        FontMapState fontMapState = value.ffnt() as FontMapState;

        if (fontNode != null)
        {
            graphicsNode = fontNode.GetAttributeSet();
            if (graphicsNode == null)
            {
                // Builds the cache key from the font name and the formatted width.
                text = GetFontName() + AngleHelper.gdxk(value.ffnx().GetAttributes().GetWidth());
                if (fontCache.ContainsKey(text))
                {
                    graphicsNode = fontCache[text];
                }
                else
                {
                    // On a miss it loads a new node, links it back to the resource node, registers
                    // it with the style and caches it.
                    graphicsNode = FontLoader.aprb((INodeBase)value.ffnx(), value.ffnx().GetStyle().__n4d9f124d8b18286f22507775(), 0);
                    graphicsNode.SetNext(fontNode);
                    value.ffnx().GetStyle().__n6f7251786cc99da2ac5ae7ca(graphicsNode);
                    fontCache[text] = graphicsNode;
                }
            }

            IElementStyle2 style = FontLoader.aptm(graphicsNode);
            if (fontMapState != null)
            {
                // The style is recorded under the name only when font errors are ignored.
                if (ignoreFontErrors)
                {
                    fontMapState.azps.ebgj(GetFontName(), style);
                }
            }

            return style;
        }

        // With no resource found, a substitute name is looked up and its style returned when
        // errors are ignored; otherwise null reaches ApplyToContext, which throws.
        if (ignoreFontErrors && fontMapState != null)
        {
            fontMapState.azps.ebgl(GetFontName(), out text);
            return fontMapState.azps.ebgk(text);
        }

        return null;
    }

    public override DraneZo.Operator CreateOperator(int index)
    {
        // gkjd is false after ParseOperands rejected the operand list.
        if (!gkjd)
        {
            throw new InvalidOperationException();
        }

        return new DraneZo.Operators.SelectFont(index, this);
    }

    public override void ParseOperands(IList<OperatorOperand> value)
    {
        OperatorOperand operand;
        int nameIndex, sizeIndex;
        // Three operands whose first is an integer with empty text skip that first one, e.g. [int
        // "", F1, 12] gives name index 1 and size index 2. Three operands that fail this check
        // fall through to the invalid branch.
        if (value.Count == 3 && value[0].gvtk == OperandType.Integer)
        {
            operand = value[0];
            if (string.IsNullOrEmpty(operand.gvtx()))
            {
                nameIndex = 1;
                sizeIndex = 2;
                goto L0;
            }
        }

        if (value.Count == 2)
        {
            nameIndex = 0;
            sizeIndex = 1;
        }
        else
        {
            gkjd = false;
            return;
        }

    L0:
        operand = value[nameIndex];

        SetFontName(operand.gvtx());

        operand = value[sizeIndex];

        SetFontSize(operand.gvtz());
    }

    protected override void WriteParameters(IBinaryWriter value)
    {
        // Writes the name before the size, the same order the text form uses.
        gkjl(value, GetFontName());
        gkjn(value, GetFontSize());
    }

    public override void AppendText(StringBuilder value)
    {
        // Produces "name size operator", each part separated by a space.
        value.Append(GetFontName()).Append(' ');
        value.Append(TextOperatorBase.gkjv(GetFontSize())).Append(' ');
        value.Append(__n187aaacf4257f114e6bbbd18());
    }
}
