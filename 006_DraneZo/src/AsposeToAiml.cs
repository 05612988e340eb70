/*
 * Collects several independent internal types: lazily defaulted holders for export settings,
 * keyword-driven style property parsers that check token combinations, a rule that reports
 * problems with a document title, a decoder that turns a coded generic region into a bit grid, and
 * small element, brush and layout classes. The property parsers share one pattern: a static
 * registry is built once in the static constructor and exposed through GetKeywords, alongside
 * overridden name, kind, inheritance and initial value. The region decoder must run OnInitialized
 * before DecodeBitmap, because the header it parses fixes the template, adaptive offsets and byte
 * counts that decoding then uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Holds paragraph details, a label, a note and an id; the three reference-typed getters create a
/// default on first read, so callers get a non-null value even when no setter ran or a setter was
/// given null.
/// </summary>
internal sealed class ExportContext2 : DataBinder
    {
        private ParagraphProperties details;
        private string label;
        private string note;
        private System.Guid id = System.Guid.Empty;

        public ExportContext2()
        {
        }

        public ParagraphProperties GetDetails()
        {
            // Created lazily on first request and then reused, so every caller shares and mutates
            // the same instance.
            if (this.details == null)
            {
                this.details = new ParagraphProperties();
            }

            return this.details;
        }

        public System.Guid GetId()
        {
            return this.id;
        }

        public void SetId(System.Guid defaultId)
        {
            this.id = defaultId;
        }

        public string GetNote()
        {
            if (this.note == null)
            {
                // A null note, whether never set or set to null through SetNote, is replaced by an
                // empty string and stored.
                this.note = string.Empty;
            }

            return this.note;
        }

        public void SetNote(string method)
        {
            this.note = method;
        }

        public string GetLabel()
        {
            if (this.label == null)
            {
                // Same lazy empty-string rule as GetNote.
                this.label = string.Empty;
            }

            return this.label;
        }

        public void SetLabel(string className)
        {
            this.label = className;
        }
    }

/// <summary>
/// Parses a property whose value is either the single Normal keyword or a combination of at most
/// two tokens: one of Over or Under plus one other keyword.
/// </summary>
internal sealed class CompositeKeywordValue : NamedValueParser
    {
        /// <summary>
        /// Built once by the static constructor with five entries and shared by all instances; the
        /// base parser resolves each token against it.
        /// </summary>
        private static Registry2<CssValue3> keywords = new Registry2<CssValue3>();

        static CompositeKeywordValue()
        {
            keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
            keywords.Add(StringDecoder2.GetString(1580408862), ValueCatalog.Palette.Left);
            keywords.Add(StringDecoder2.GetString(1580408842), ValueCatalog.Palette.Right);
            keywords.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Over);
            keywords.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Under);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string GetKeyName()
        {
            return StringDecoder2.GetString(1580381263);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override ValueKind2 GetValueType()
        {
            return ValueKind2.CompositeKeyword;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsInherited()
        {
            // Marked inherited, unlike the single-keyword parser below.
            return true;
        }

        public override CssValue3 GetInitialValue()
        {
            return ValueCatalog.Palette.Normal;
        }

        public override Registry2<CssValue3> GetKeywords()
        {
            return keywords;
        }

        public override CssValue3 ComputeValue(IMeasurement a, StyleEngine b)
        {
            CssValue3 result;
            // The raw value is split into separate tokens, and each is resolved by the base parser
            // inside the loop.
            System.Collections.Generic.IList<IMeasurement> list = TokenSplitter.Split(a);
            System.Collections.Generic.IList<CssValue3> list2 = new System.Collections.Generic.List<CssValue3>();
            // flag records that an Over or Under token was seen; flag2 records that any other
            // token was seen, so each group may appear only once.
            bool flag = false;
            bool flag2 = false;
            foreach (IMeasurement item in list)
            {
                result = base.ComputeValue(item, b);
                // Normal may only stand alone: a one-token Normal is returned directly, while a
                // two-token value containing it throws even when Normal comes second, because
                // Count covers all tokens.
                if (result == ValueCatalog.Palette.Normal)
                {
                    if (list.Count != 1)
                    {
                        throw CharUtils.DuplicateName(result.CSSText);
                    }
                    return result;
                }
                // Example: "over left" sets flag then flag2 and yields a two-item list; "over
                // under" throws on the second token since flag is already set; "left right" throws
                // on the second token since flag2 is already set.
                if (result == ValueCatalog.Palette.Over || result == ValueCatalog.Palette.Under)
                {
                    if (flag)
                    {
                        throw CharUtils.DuplicateName(result.CSSText);
                    }
                    flag = true;
                }
                else
                {
                    if (flag2)
                    {
                        throw CharUtils.DuplicateName(result.CSSText);
                    }
                    flag2 = true;
                }
                list2.Add(result);
            }
            // Items keep their input order; an input that splits into no tokens yields an empty
            // list.
            return new CssValueList(list2);
        }
    }

/// <summary>
/// Parses a non-inherited single-keyword property whose registry holds thirteen entries and whose
/// initial value is Auto; value computation is left entirely to the base parser.
/// </summary>
internal sealed class KeywordValue2 : NamedValueParser
    {
        private static Registry2<CssValue3> keywords = new Registry2<CssValue3>();

        static KeywordValue2()
        {
            keywords.Add(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.Keyword1);
            keywords.Add(StringDecoder2.GetString(1580457726), ValueCatalog.Palette.Keyword2);
            keywords.Add(StringDecoder2.GetString(1580691576), ValueCatalog.Palette.Keyword3);
            keywords.Add(StringDecoder2.GetString(1580691466), ValueCatalog.Palette.Keyword4);
            keywords.Add(StringDecoder2.GetString(1580457665), ValueCatalog.Palette.Keyword5);
            keywords.Add(StringDecoder2.GetString(1580457680), ValueCatalog.Palette.Keyword6);
            keywords.Add(StringDecoder2.GetString(1580457523), ValueCatalog.Palette.Keyword7);
            keywords.Add(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.Keyword8);
            keywords.Add(StringDecoder2.GetString(1580457304), ValueCatalog.Palette.Keyword9);
            keywords.Add(StringDecoder2.GetString(1580454837), ValueCatalog.Palette.Keyword10);
            keywords.Add(StringDecoder2.GetString(1580718132), ValueCatalog.Palette.Keyword11);
            keywords.Add(StringDecoder2.GetString(1580691494), ValueCatalog.Palette.Keyword12);
            keywords.Add(StringDecoder2.GetString(1580457609), ValueCatalog.Palette.Auto);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override string GetKeyName()
        {
            return StringDecoder2.GetString(1580376682);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override ValueKind2 GetValueType()
        {
            return ValueKind2.KeywordValue;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsInherited()
        {
            return false;
        }

        public override CssValue3 GetInitialValue()
        {
            return ValueCatalog.Palette.Auto;
        }

        public override Registry2<CssValue3> GetKeywords()
        {
            return keywords;
        }
    }

/// <summary>
/// Distributes the tokens of a shorthand value into three named groups that the base resolver
/// treats as dependent properties.
/// </summary>
internal sealed class RuleGrouper : DependencyResolver
    {
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetKeyName()
        {
            return StringDecoder2.GetString(1580434782);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override ValueKind2 GetValueType()
        {
            return ValueKind2.RuleGroup;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsInherited()
        {
            return false;
        }

        protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine pgmctx, IMeasurement prop)
        {
            // The three keyword registries come from properties registered in the style engine, so
            // the grouping follows whatever keywords those parsers accept; the casts require each
            // to be a NamedValueParser.
            Registry2<CssValue3> availableRegionNames = ((NamedValueParser)pgmctx.GetProperty(ValueKind2.RegionName)).GetKeywords();
            Registry2<CssValue3> availableRegionSides = ((NamedValueParser)pgmctx.GetProperty(ValueKind2.RegionSide)).GetKeywords();
            Registry2<CssValue3> availableRegionDimensions = ((NamedValueParser)pgmctx.GetProperty(ValueKind2.RegionDimension)).GetKeywords();
            System.Collections.Generic.List<IMeasurement> regionNameProps = new System.Collections.Generic.List<IMeasurement>();
            System.Collections.Generic.List<IMeasurement> regionSideProps = new System.Collections.Generic.List<IMeasurement>();
            System.Collections.Generic.List<IMeasurement> regionDimensionProps = new System.Collections.Generic.List<IMeasurement>();
            foreach (IMeasurement current in TokenSplitter.Split(prop))
            {
                // Tokens are classified by their numeric kind; tokens of any kind other than the
                // two handled cases are dropped without error.
                switch (current.GetInt16())
                {
                    case 35:
                        // Lookup is case-insensitive because the label is lowercased first; a
                        // token found in several registries is added to every matching list, so
                        // one token can feed more than one group.
                        string key = current.GetLabel().ToLowerInvariant();
                        if (availableRegionNames.Find(key) != null)
                        {
                            regionNameProps.Add(current);
                        }
                        if (availableRegionSides.Find(key) != null)
                        {
                            regionSideProps.Add(current);
                        }
                        if (availableRegionDimensions.Find(key) != null)
                        {
                            regionDimensionProps.Add(current);
                        }
                        break;
                    case 36:
                        // Tokens of this kind go to the name group without any registry check.
                        regionNameProps.Add(current);
                        break;
                }
            }
            // These keys must match GetDependencyKeys entry for entry, since both decode the same
            // three string ids.
            return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>()
            {
                { StringDecoder2.GetString(1580378692), regionNameProps },
                { StringDecoder2.GetString(1580378710), regionSideProps },
                { StringDecoder2.GetString(1580378721), regionDimensionProps }
            };
        }

        public override System.Collections.Generic.List<string> GetDependencyKeys()
        {
            return new System.Collections.Generic.List<string>(){StringDecoder2.GetString(1580378692), StringDecoder2.GetString(1580378710), StringDecoder2.GetString(1580378721)};
        }
    }

/// <summary>
/// Immutable pair of width and height, set once in the constructor.
/// </summary>
internal sealed class SizeValue : CoordinateBase
{
    private double width;
    private double height;

    public SizeValue(double width, double height)
    {
        this.width = width;
        this.height = height;
    }

    public double GetWidth()
    {
        return this.width;
    }

    public double GetHeight()
    {
        return this.height;
    }
}

/// <summary>
/// Numeric option whose default value is 1.
/// </summary>
internal sealed class IndexedOrderRule : NumericOption
    {
        [System.Runtime.CompilerServices.SpecialName]
        public override string GetName()
        {
            return StringDecoder2.GetString(1580244258);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public override int GetDefaultValue()
        {
            return 1;
        }

        public override int Accept(ValueStack2 value)
        {
            // When Pop on the supplied stack reports true, the result is reset to 1 regardless of
            // the stored NumericValue; otherwise the stored value is returned.
            if (value.Pop())
            {
                return 1;
            }
            return this.NumericValue;
        }
    }

/// <summary>
/// Expression node that takes its result from the top of the evaluation context's value stack.
/// </summary>
internal sealed class ContentLoader : ExpressionBase
    {
        protected override object ReadContent(EvaluationContext2 upgrctx)
        {
            // Reads the current top without evaluating the operand, so it depends on an earlier
            // evaluation having pushed a value.
            return upgrctx.Values.Top();
        }

        public override ScriptValue2 Execute(EvaluationContext2 upgrctx)
        {
            // The operand is evaluated first so that its result is on the value stack when Top is
            // read.
            upgrctx.Evaluate(this.Operand);
            return upgrctx.Values.Top();
        }
    }

/// <summary>
/// Page rule that checks the document title and reports at most one issue, attached to the element
/// that best represents the title.
/// </summary>
internal sealed class TitleValidator : ProviderBase3, IRule
    {
        public TitleValidator() : base(StringDecoder2.GetString(1580443696), StringDecoder2.GetString(1580443850))
        {
            this.SetTitle(StringDecoder2.GetString(1580443857));
            this.SetTags(new string[]
            {
            StringDecoder2.GetString(1580717654)
            });
        }

        internal override System.Collections.Generic.IList<EncodingSource> GetChildren(Document8 doc)
        {
            System.Collections.Generic.List<EncodingSource> list = new System.Collections.Generic.List<EncodingSource>();
            ContentWrapper2 wrapper = null;
            // The element to report against is chosen in order: the first match of the first tag,
            // else the first match of the second tag, else the document root.
            Element6 element = System.Linq.Enumerable.FirstOrDefault<Element6>(doc.FindElements(StringDecoder2.GetString(1580717654)));
            // The first match of the second tag is cast to DomElement, so that search is expected
            // to return that type.
            DomElement domElement = (DomElement)System.Linq.Enumerable.FirstOrDefault<Element6>(doc.FindElements(StringDecoder2.GetString(1580594623)));
            if (element != null)
            {
                wrapper = new ContentWrapper2(element);
            }
            else if (domElement != null)
            {
                wrapper = new ContentWrapper2(domElement);
            }
            else
            {
                wrapper = new ContentWrapper2(doc.DocumentElement);
            }
            // Only one branch can fire. Example: a 15-character title adds the too-short entry, a
            // 71-character title the too-long entry, and any length from 20 to 70 adds nothing.
            if (string.IsNullOrEmpty(doc.Title))
            {
                // The missing-title entry uses the same string id that is passed as the second
                // base constructor argument.
                list.Add(new EncodingSource(this, StringDecoder2.GetString(1580443850), wrapper));
            }
            else if (doc.Title.Length > 70)
            {
                list.Add(new EncodingSource(this, StringDecoder2.GetString(1580443777), wrapper));
            }
            else if (doc.Title.Length < 20)
            {
                list.Add(new EncodingSource(this, StringDecoder2.GetString(1580443813), wrapper));
            }
            return list;
        }
    }

/// <summary>
/// Decodes a generic region segment into a BitGrid: OnInitialized parses the region flags and
/// adaptive pixel offsets, and DecodeBitmap hands them with the region size to DecodeRegion.
/// </summary>
internal sealed class BitmapRegionDecoder : BoundedRecord
{
    /// <summary>
    /// Raw flags value; the three fields below are unpacked from its bits.
    /// </summary>
    private int flags;
    private bool useMmr;
    private int template;
    private bool typicalPrediction;
    /// <summary>
    /// Adaptive pixel offsets as signed bytes, four slots each; allocated only for non-MMR coding.
    /// </summary>
    private sbyte[] atX;
    private sbyte[] atY;
    /// <summary>
    /// Stream position where the header starts; -1 until OnInitialized has run.
    /// </summary>
    private long headerStart = -1L;

    /// <summary>
    /// generic region syntax constructor.
    /// </summary>
    /// <param name="vertical"></param>
    internal BitmapRegionDecoder(RecordReaderBase.HeaderParser vertical) : base(vertical)
    {
    }

    /// <summary>
    /// Parse header
    /// </summary>
    protected override void OnInitialized()
    {
        // Captured before the base class reads its part of the header, so the byte count derived
        // later in DecodeBitmap covers the whole header.
        this.headerStart = this.Reader.GetPosition();
        base.OnInitialized();
        this.flags = this.Reader.ReadBits(1);
        // Bit 0 selects MMR coding, bits 1-2 give the template number 0 to 3, and bit 3 enables
        // typical prediction. Example: flags 0x0B gives MMR on, template 1 and prediction on.
        this.useMmr = ((uint)this.flags & 1u) != 0u;
        this.template = (this.flags >> 1 & 3);
        this.typicalPrediction = ((uint)(this.flags >> 3) & 1u) != 0u;
        if (!this.useMmr)
        {
            this.atX = new sbyte[4];
            this.atY = new sbyte[4];
            // Template 0 stores four offset pairs as eight bytes, interleaved x then y; other
            // templates store one pair in two bytes, and the unused slots stay zero.
            if (this.template == 0)
            {
                byte[] data = this.Reader.ReadBytes(8);
                for (int k = 0; k < 4; k++)
                {
                    this.atX[k] = (sbyte)data[k * 2];
                    this.atY[k] = (sbyte)data[k * 2 + 1];
                }
            }
            else
            {
                byte[] data2 = this.Reader.ReadBytes(2);
                this.atX[0] = (sbyte)data2[0];
                this.atY[0] = (sbyte)data2[1];
            }
        }
        if (!this.useMmr)
        {
            // The per-template context buffer and the decoder returned by GetInflater are prepared
            // only on the non-MMR path, after all header bytes are consumed.
            this.Reader.SetLowBuffer(this.template, null);
            this.Reader.GetInflater().Initialize();
        }
    }

    /// <summary>
    /// Decodes generic region syntax
    /// </summary>
    /// <returns>decoded bmp</returns>
    protected override BitGrid DecodeBitmap()
    {
        // Bytes consumed since headerStart. For MMR the length passed on is GetOffset() minus this
        // count; example: 40 with an 18-byte header gives 22. The non-MMR path passes 0.
        int hdrSkipped = (int)(this.Reader.GetPosition() - this.headerStart);
        // DecodeBitmap does not use the reuse options, so it passes false and null for them.
        return DecodeRegion(this.Reader, this.useMmr, this.GetLeft(), this.GetTop(), this.template, this.typicalPrediction, false, null, this.atX, this.atY, this.useMmr ? this.GetOffset() - hdrSkipped : 0);
    }

    /// <summary>
    /// Builds a width-by-height grid row by row. Non-MMR pixels are decoded one at a time with a
    /// context built from already decoded neighbours: up to two previous rows, earlier pixels of
    /// the current row, and adaptive pixels at the adataX/adataY offsets.
    /// </summary>
    internal static BitGrid DecodeRegion(RecordReader3 arithDecoder, bool mmhr, int width, int height, int template, bool tpgdon, bool codingReuseTPGD100, BitGrid codingReusedBmp, sbyte[] adataX, sbyte[] adataY, int length)
    {
        BitGrid bitmap;
        /*  Genericdecoding 6.2.5.6. */

        bitmap = null;
        if (mmhr)
        {
            // The MMR path delegates the whole region to BitDecoder, with length as its byte
            // budget.
            bitmap = BitDecoder.Decode(arithDecoder, width, height, length);
        }
        else
        {
            bitmap = new BitGrid(width, height);
            uint TPGDCTX = 0U;
            bool LTP = false;
            // Each template has its own fixed context value for the per-row prediction bit; it
            // stays 0 when prediction is off.
            if (tpgdon)
            {
                switch (template)
                {
                    case 0:
                        TPGDCTX = 0x3953;
                        break;
                    case 1:
                        TPGDCTX = 0x079A;
                        break;
                    case 2:
                        TPGDCTX = 0x00E3;
                        break;
                    case 3:
                        TPGDCTX = 0x018A;
                        break;
                    default:
                        break;
                }
            }
            RangeDecoder cx = arithDecoder.GetInflater();
            for (int ltp = 0; ltp < height; ltp++)
            {
                if (tpgdon)
                {
                    // A nonzero bit does not mark one row; it toggles LTP, so the state carries
                    // over to following rows until another nonzero bit arrives.
                    if (cx.DecodeBitWithContext(TPGDCTX, arithDecoder.LowBuffer) != 0)
                    {
                        LTP = !LTP;
                    }

                    if (LTP == true)
                    {
                        // A predicted row is a copy of the row above and decodes no pixels; row 0
                        // is copied onto itself, leaving it unchanged.
                        bitmap.CopyRow(ltp, ltp > 0 ? ltp - 1 : 0);
                        continue;
                    }
                }

                uint contextLabel;
                int pseudoPixel;
                int pix;
                switch (template)
                {
                    case 0:
                        // The row two above starts with its first two pixels preloaded, so the
                        // window already holds the pixels above and to the right of column 0
                        // before the loop begins.
                        BitGrid.BitCursor pixel1 = bitmap.GetCursor(0, ltp - 2);
                        uint line2 = (uint)bitmap.ReadNext(ref pixel1);
                        line2 = ((line2 << 1) | (uint)bitmap.ReadNext(ref pixel1));

                        BitGrid.BitCursor pixel0 = bitmap.GetCursor(0, ltp - 1);
                        uint line1 = (uint)bitmap.ReadNext(ref pixel0);
                        line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0));
                        line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0));

                        uint line0 = 0;

                        //build a line

                        BitGrid.BitCursor px0 = bitmap.GetCursor(adataX[0], ltp + adataY[0]);
                        BitGrid.BitCursor px1 = bitmap.GetCursor(adataX[1], ltp + adataY[1]);
                        BitGrid.BitCursor px2 = bitmap.GetCursor(adataX[2], ltp + adataY[2]);
                        BitGrid.BitCursor px3 = bitmap.GetCursor(adataX[3], ltp + adataY[3]);

                        // Template 0 context is 16 bits: three pixels from two rows up in bits
                        // 13-15, five from the row above in bits 8-12, four earlier pixels of this
                        // row in bits 4-7 and four adaptive pixels in bits 0-3. Example: line2 5,
                        // line1 3, line0 1 and adaptive pixels all 0 give 40960 + 768 + 16 =
                        // 41744.
                        for (int col = 0; col < width; col++)
                        {
                            contextLabel = line2 << 13 | line1 << 8 | line0 << 4 | (uint)(bitmap.ReadNext(ref px0) << 3) | (uint)(bitmap.ReadNext(ref px1) << 2) | (uint)(bitmap.ReadNext(ref px2) << 1) | (uint)bitmap.ReadNext(ref px3);

                            // With reuse on and the pixel already set in the reuse bitmap, the
                            // pixel is taken as 0 without consuming a decoder bit; that 0 still
                            // shifts into line0.
                            if (codingReuseTPGD100 && codingReusedBmp.GetBit(col, ltp) != 0)
                            {
                                pix = 0;
                            }
                            else
                            {
                                pix = cx.DecodeBitWithContext(contextLabel, arithDecoder.LowBuffer);

                                if (pix != 0)
                                {
                                    bitmap.SetBit(col, ltp);
                                }
                            }
                            //go to next pixel
                            line2 = ((line2 << 1) | (uint)bitmap.ReadNext(ref pixel1)) & 0x7;
                            // Each window shifts left by one and takes in the next pixel; the
                            // masks keep the widths at 3, 5 and 4 bits, so the context never
                            // exceeds 16 bits.
                            line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0)) & 0x1F;
                            line0 = ((line0 << 1) | (uint)pix) & 0xF;
                        }
                        break;
                    case 1:
                        pixel1 = bitmap.GetCursor(0, ltp - 2);
                        line2 = (uint)bitmap.ReadNext(ref pixel1);
                        line2 = ((line2 << 1) | (uint)bitmap.ReadNext(ref pixel1));
                        line2 = ((line2 << 1) | (uint)bitmap.ReadNext(ref pixel1));

                        pixel0 = bitmap.GetCursor(0, ltp - 1);
                        line1 = (uint)bitmap.ReadNext(ref pixel0);
                        line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0));
                        line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0));

                        line0 = 0;

                        //build a line

                        px0 = bitmap.GetCursor(adataX[0], ltp + adataY[0]);

                        // Template 1 context is 13 bits: four pixels from two rows up in bits
                        // 9-12, five from the row above in bits 4-8, three earlier pixels in bits
                        // 1-3 and one adaptive pixel in bit 0; only the first adaptive offset is
                        // used.
                        for (int col = 0; col < width; col++)
                        {
                            contextLabel = line2 << 9 | line1 << 4 | line0 << 1 | (uint)bitmap.ReadNext(ref px0);
                            if (codingReuseTPGD100 && codingReusedBmp.GetBit(col, ltp) != 0)
                            {
                                pix = 0;
                            }
                            else
                            {
                                pix = cx.DecodeBitWithContext(contextLabel, arithDecoder.LowBuffer);

                                if (pix != 0)
                                {
                                    bitmap.SetBit(col, ltp);
                                }
                            }
                            //go to next pixel
                            line2 = ((line2 << 1) | (uint)bitmap.ReadNext(ref pixel1)) & 0xF;
                            // Masks 0xF, 0x1F and 0x7 keep the windows at 4, 5 and 3 bits.
                            line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0)) & 0x1F;
                            line0 = ((line0 << 1) | (uint)pix) & 0x7;
                        }
                        break;
                    case 2:
                        pixel1 = bitmap.GetCursor(0, ltp - 2);
                        line2 = (uint)bitmap.ReadNext(ref pixel1);
                        line2 = ((line2 << 1) | (uint)bitmap.ReadNext(ref pixel1));

                        pixel0 = bitmap.GetCursor(0, ltp - 1);
                        line1 = (uint)bitmap.ReadNext(ref pixel0);
                        line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0));

                        line0 = 0;

                        //build a line

                        px0 = bitmap.GetCursor(adataX[0], ltp + adataY[0]);

                        // Template 2 context is 10 bits: three pixels from two rows up in bits
                        // 7-9, four from the row above in bits 3-6, two earlier pixels in bits 1-2
                        // and one adaptive pixel in bit 0.
                        for (int col = 0; col < width; col++)
                        {
                            contextLabel = line2 << 7 | line1 << 3 | line0 << 1 | (uint)bitmap.ReadNext(ref px0);
                            if (codingReuseTPGD100 && codingReusedBmp.GetBit(col, ltp) != 0)
                            {
                                pix = 0;
                            }
                            else
                            {
                                pix = cx.DecodeBitWithContext(contextLabel, arithDecoder.LowBuffer);

                                if (pix != 0)
                                {
                                    bitmap.SetBit(col, ltp);
                                }
                            }
                            //go to next pixel
                            line2 = ((line2 << 1) | (uint)bitmap.ReadNext(ref pixel1)) & 0x7;
                            // Masks 0x7, 0xF and 0x3 keep the windows at 3, 4 and 2 bits.
                            line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0)) & 0xF;
                            line0 = ((line0 << 1) | (uint)pix) & 0x3;
                        }
                        break;
                    case 3:
                        // Template 3 looks only one row up, so no cursor for the row two above is
                        // set.
                        pixel0 = bitmap.GetCursor(0, ltp - 1);
                        line1 = (uint)bitmap.ReadNext(ref pixel0);
                        line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0));

                        line0 = 0;

                        px0 = bitmap.GetCursor(adataX[0], ltp + adataY[0]);

                        // Template 3 context is 10 bits: five pixels from the row above in bits
                        // 5-9, four earlier pixels of this row in bits 1-4 and one adaptive pixel
                        // in bit 0.
                        for (pseudoPixel = 0; pseudoPixel < width; pseudoPixel++)
                        {
                            contextLabel = line1 << 5 | line0 << 1 | (uint)bitmap.ReadNext(ref px0);
                            if (codingReuseTPGD100 && codingReusedBmp.GetBit(pseudoPixel, ltp) != 0)
                            {
                                pix = 0;
                            }
                            else
                            {
                                pix = cx.DecodeBitWithContext(contextLabel, arithDecoder.LowBuffer);

                                if (pix != 0)
                                {
                                    bitmap.SetBit(pseudoPixel, ltp);
                                }
                            }
                            //go to next pixel
                            line1 = ((line1 << 1) | (uint)bitmap.ReadNext(ref pixel0)) & 0x1F;
                            line0 = ((line0 << 1) | (uint)pix) & 0xF;
                        }
                        break;
                }
            }
        }
        return bitmap;
    }
}

/// <summary>
/// Sized element whose SkipToEnd moves the stream to the end of its data.
/// </summary>
internal sealed class OffsetAdjuster : SizedElementBase
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKindName()
    {
        return StringDecoder2.GetString(1580479103);
    }

    public override void SkipToEnd(BinaryStreamReader stream)
    {
        // The end position is dataLength plus 2. Example: a dataLength of 10 targets position 12,
        // and a stream already at 12 is left as it is without a seek.
        if (stream.GetPosition() == (long)(ulong)(this.dataLength + 2U))
        {
            return;
        }
        stream.SeekTo(this.dataLength + 2U);
    }
}

/// <summary>
/// Solid brush wrapping a single color source.
/// </summary>
internal sealed class SolidFillBrush : ScaledSource
{
    private ColorValue9 source;

    public SolidFillBrush(ColorValue9 colorSkBrush) : base(BrushKind.Solid)
    {
        // Routed through SetSource so the null check also applies at construction; source is never
        // null once the constructor returns.
        this.SetSource(colorSkBrush);
    }

    public ColorValue9 GetSource3()
    {
        return this.source;
    }

    public void SetSource(ColorValue9 colorSkBrush)
    {
        if (colorSkBrush == null)
        {
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580494858));
        }
        this.source = colorSkBrush;
    }
}

/// <summary>
/// Marked content element that produces a heading carrying a table-of-contents page and link.
/// </summary>
internal sealed class TocHeadingElement : MarkedContentElementBase
{
    private TocLinkStructure tocLink;
    private DraneZo.Page tocPage;
    /// <summary>
    /// Level used when the heading is created; defaults to 1.
    /// </summary>
    private int headingLevel = 1;
    private DraneZo.Heading heading;

    internal TocHeadingElement(DraneZo.LogicalStructure.MCRElement mcrElement) : base(mcrElement)
    {
    }

    private TocLinkStructure GetTocLink()
    {
        return this.tocLink;
    }

    private void SetTocLink(TocLinkStructure text)
    {
        this.tocLink = text;
    }

    /// <summary>
    /// Get Heading
    /// </summary>
    /// <returns></returns>
    private DraneZo.Heading GetHeading()
    {
        // Created on first use with the level current at that moment, so SetHeadingLevel only
        // takes effect if called before the first GetHeading, ApplyTextState or GetFragment call.
        if (this.heading == null)
        {
            this.heading = new DraneZo.Heading(this.headingLevel);
        }
        return this.heading;
    }

    protected override void ApplyTextState(DraneZo.Text.TextState a)
    {
        // Text state changes are merged into the heading's own state, creating the heading first
        // if needed.
        this.GetHeading().TextState.ApplyChangesFrom(a);
    }

    protected override void Complete()
    {
        // Reads the field directly rather than through GetHeading, so the heading must already
        // exist from an earlier call. Page and link come from Attach; if Attach never ran, both
        // are passed as null.
        this.heading.TocPage = this.tocPage;
        this.heading.SetLinkStructure(this.GetTocLink());
    }
    /// <summary>
    /// Only stores the page and link; they reach the heading later, in Complete.
    /// </summary>
    internal void Attach(DraneZo.Page page, TocLinkStructure text)
    {
        this.tocPage = page;
        this.SetTocLink(text);
    }
    internal void SetHeadingLevel(int level)
    {
        this.headingLevel = level;
    }
    /// <summary>
    /// Get text fragment
    /// </summary>
    /// <returns></returns>
    [System.Runtime.CompilerServices.SpecialName]
    protected override DraneZo.Text.TextFragment GetFragment()
    {
        return this.GetHeading();
    }
}

/// <summary>
/// Slot that, after the base offset handling, derives its offset, index and level from the
/// arguments.
/// </summary>
internal sealed class LayoutNode7 : SlotBase
    {
        internal override void ApplyOffset(SlotBase o1i, int c, int b)
        {
            base.ApplyOffset(o1i, c, b);
            // Example: c of 10 and b of 4 set the offset to 10 and the index to 6.
            this.SetOffset(c);
            this.SetIndex(c - b);
            // Level starts at 0 and is replaced by the end of o1i when one is given.
            this.SetLevel(0);
            if (o1i != null)
            {
                this.SetLevel(o1i.GetEnd());
            }
        }
    }
