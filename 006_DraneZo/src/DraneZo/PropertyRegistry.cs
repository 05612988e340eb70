/*
 * Maps small integer property ids to a display name and an expected value type. Entries is filled
 * once in the static constructor and read back through GetName and GetValueType. The ids are
 * public static ints used as array indexes into Entries, so each registered id must lie between 0
 * and LastId. The nested types carry values that some of these properties hold: StringPair reads
 * and writes a parenthesised two-part string, ElementStyle gathers style settings and prints them,
 * and NamedFlag parses comma-separated key:value text. RegistryEntry is the private record each
 * slot holds.
 */
namespace DraneZo
{
    using System;
    using System.Linq;
    using System.Text;

    internal sealed class PropertyRegistry
    {
        /// <summary>
        /// Property ids double as indexes into Entries. They are not contiguous: 0, 5, 6, 13, 14,
        /// 25 and 26 have no field and no entry.
        /// </summary>
        public static int StringPairId = 1;

        public static int NamedFlagId = 2;

        public static int VyId = 3;

        public static int IntegerId = 4;

        public static int ColorId = 7;

        public static int StringId = 8;

        public static int ElementStyleId = 9;

        public static int EnabledFlagId = 10;

        public static int VisibleFlagId = 11;

        public static int ActiveFlagId = 12;

        public static int LeadingMarginId = 15;

        public static int TrailingMarginId = 16;

        public static int TopMarginId = 17;

        public static int BottomMarginId = 18;

        public static int LeftPaddingId = 19;

        public static int RightPaddingId = 20;

        public static int TopPaddingId = 21;

        public static int BottomPaddingId = 22;

        public static int MinWidthId = 23;

        public static int MaxWidthId = 24;

        public static int MinHeightId = 27;

        public static int MaxHeightId = 28;

        public static int OffsetXId = 29;

        public static int OffsetYId = 30;

        public static int ShowHeaderId = 31;

        public static int ShowFooterId = 32;

        public static int ShowBorderId = 33;

        public static int AccentColorId = 34;

        public static int BorderColorId = 35;

        public static int ShadowColorId = 36;

        public static int FontNameId = 37;

        public static int FontFamilyId = 38;

        public static int HeaderStyleId = 39;

        public static int FooterStyleId = 40;

        /// <summary>
        /// The reserved ids 41, 50 to 54 and 56 are declared but never passed to Register, so their
        /// slots stay null.
        /// </summary>
        public static int ReservedId41 = 41;

        public static int BodyStyleId = 42;

        public static int HeaderBorderId = 43;

        public static int ContentFormatId = 44;

        public static int ContentLayoutId = 45;

        public static int ImageShadingId = 46;

        public static int ScreenShadingId = 47;

        public static int FormatFlagsId = 48;

        public static int GlyphOrientationId = 49;

        public static int ReservedId50 = 50;

        public static int ReservedId51 = 51;

        public static int ReservedId52 = 52;

        public static int ReservedId53 = 53;

        public static int ReservedId54 = 54;

        public static int PageLayoutId = 55;

        public static int ReservedId56 = 56;

        /// <summary>
        /// Must equal the highest id in use, because it sizes Entries to LastId + 1 slots (57
        /// here).
        /// </summary>
        public static int LastId = 56;

        /// <summary>
        /// Static field initializers run in textual order before the static constructor, so LastId
        /// must stay declared above this line. The array is sized only once, so raising LastId
        /// afterwards does not grow it.
        /// </summary>
        private static readonly RegistryEntry[] Entries = new RegistryEntry[LastId + 1];

        /// <summary>
        /// Fills Entries once before first use. Registration order does not matter, because each
        /// call writes its own slot, and a later call for the same id would overwrite an earlier
        /// one. Several ids share a display name; for example, AccentColorId and BorderColorId both
        /// register "Background Color". A name alone therefore does not identify an id.
        /// </summary>
        static PropertyRegistry()
        {
            Register(PageLayoutId, new RegistryEntry("OrientationRequested", typeof(ItemListHolder)));

            Register(FontNameId, new RegistryEntry("PDFFileName", typeof(string)));

            Register(StringPairId, new RegistryEntry("ResourceID", typeof(StringPair)));

            Register(NamedFlagId, new RegistryEntry("id", typeof(NamedFlag)));

            Register(VyId, new RegistryEntry("Alignment", typeof(CacheKey3)));

            Register(IntegerId, new RegistryEntry("Capital Height", typeof(int)));

            Register(ColorId, new RegistryEntry("Color", typeof(System.Drawing.Color)));

            Register(StringId, new RegistryEntry("Description", typeof(string)));

            Register(ElementStyleId, new RegistryEntry("Font", typeof(ElementStyle)));

            Register(EnabledFlagId, new RegistryEntry("IsReadOnly", typeof(bool)));

            Register(AccentColorId, new RegistryEntry("Background Color", typeof(System.Drawing.Color)));

            Register(VisibleFlagId, new RegistryEntry("IsRequired", typeof(bool)));

            Register(BorderColorId, new RegistryEntry("Background Color", typeof(System.Drawing.Color)));

            Register(ActiveFlagId, new RegistryEntry("IsTransient", typeof(bool)));

            Register(ShadowColorId, new RegistryEntry("Text Color", typeof(System.Drawing.Color)));

            Register(ShowBorderId, new RegistryEntry("MatrixTransform", typeof(bool)));

            Register(LeadingMarginId, new RegistryEntry("LeftMargin", typeof(BorderEdge)));

            Register(TrailingMarginId, new RegistryEntry("RightMargin", typeof(BorderEdge)));

            Register(TopMarginId, new RegistryEntry("Rise", typeof(BorderEdge)));

            Register(BottomMarginId, new RegistryEntry("Skew", typeof(BorderEdge)));

            Register(LeftPaddingId, new RegistryEntry("Brightness", typeof(int)));

            Register(RightPaddingId, new RegistryEntry("Saturation", typeof(int)));

            Register(TopPaddingId, new RegistryEntry("RotateTranslation", typeof(int)));

            Register(BottomPaddingId, new RegistryEntry("ScaleTranslation", typeof(int)));

            Register(MinWidthId, new RegistryEntry("MinLines", typeof(int)));

            Register(MaxWidthId, new RegistryEntry("MinChars", typeof(int)));

            Register(MinHeightId, new RegistryEntry("LineWeight", typeof(int)));

            Register(MaxHeightId, new RegistryEntry("LineLength", typeof(int)));

            Register(OffsetXId, new RegistryEntry("LeaderRepeat", typeof(int)));

            Register(OffsetYId, new RegistryEntry("Leading", typeof(int)));

            Register(ShowHeaderId, new RegistryEntry("IsTracked", typeof(bool)));

            Register(ShowFooterId, new RegistryEntry("IsVisible", typeof(bool)));

            Register(FontFamilyId, new RegistryEntry("Border", typeof(EdgeKind)));

            Register(HeaderStyleId, new RegistryEntry("ContourLinear", typeof(ContentKind4)));

            Register(FooterStyleId, new RegistryEntry("ImageLinear", typeof(ContentKind4)));

            Register(BodyStyleId, new RegistryEntry("ScreenLinear", typeof(ContentKind4)));

            Register(HeaderBorderId, new RegistryEntry("ContourShading", typeof(INumericValue2)));

            Register(ImageShadingId, new RegistryEntry("ImageShading", typeof(INumericValue2)));

            Register(ScreenShadingId, new RegistryEntry("ScreenShading", typeof(INumericValue2)));

            Register(ContentFormatId, new RegistryEntry("FormatBox", typeof(OutlineStyle)));

            Register(ContentLayoutId, new RegistryEntry("ImagePosition", typeof(dsc)));

            Register(GlyphOrientationId, new RegistryEntry("GlyphOrientationVertical", typeof(int)));

            Register(FormatFlagsId, new RegistryEntry("FormatFlags", typeof(int)));
        }

        /// <summary>
        /// Writes without a bounds check. An index above LastId throws IndexOutOfRangeException
        /// inside the static constructor, which surfaces as TypeInitializationException on any
        /// later use of the class.
        /// </summary>
        private static void Register(int index, RegistryEntry entry)
        {
            Entries[index] = entry;
        }

        /// <summary>
        /// Unboxes key to int and reads that slot. Key must hold a boxed int-compatible value, or
        /// the cast throws InvalidCastException. Ids outside 0 to LastId throw
        /// IndexOutOfRangeException. Unregistered ids such as 5 or 41 hit a null entry and throw
        /// NullReferenceException.
        /// </summary>
        public static string GetName(object key)
        {
            return Entries[(int)key].GetName();
        }

        /// <summary>
        /// Follows the same lookup rules as GetName and returns the type registered for values of
        /// that property, for example typeof(int) for GlyphOrientationId.
        /// </summary>
        public static System.Type GetValueType(object key)
        {
            return Entries[(int)key].GetValueType();
        }

        /// <summary>
        /// Two strings held as a pair, convertible to and from a composed text form through
        /// FormatPair and SplitPair.
        /// </summary>
        internal sealed class StringPair
        {
            private string first;

            private string second;

            public StringPair(string first, string second)
            {
                SetFirst(first);
                SetSecond(second);
            }

            /// <summary>
            /// Parses the composed text through SplitPair. When the text is not in the
            /// parenthesised form, the whole string becomes first and second is left null.
            /// </summary>
            public StringPair(string composed)
            {
                string[] parts = SplitPair(composed);
                SetFirst(parts[0]);
                SetSecond(parts[1]);
            }

            public void SetFirst(string value)
            {
                first = value;
            }

            public string GetFirst()
            {
                return this.first;
            }

            public void SetSecond(string value)
            {
                second = value;
            }

            public string GetSecond()
            {
                return second;
            }

            public string Compose()
            {
                return FormatPair(this.first, this.second);
            }

            /// <summary>
            /// Null parts become empty and no whitespace is added. FormatPair(null, "b") gives
            /// "(,b)" and FormatPair("a", "b") gives "(a,b)".
            /// </summary>
            public static string FormatPair(string first, string second)
            {
                return "(" + (first != null ? first : string.Empty) + "," + (second != null ? second : string.Empty) + ")";
            }

            /// <summary>
            /// Always returns a freshly allocated two-element array, so null input yields [null,
            /// null]. Text is split into trimmed parts only when it is at least 2 characters long,
            /// starts with '(', ends with ')' and contains a comma. Anything else, such as "abc",
            /// lands unchanged in result[0], with result[1] left null.
            /// </summary>
            public static string[] SplitPair(string composed)
            {
                var result = new string[2];
                if (composed != null)
                {
                    int length = composed.Length;
                    if (length >= 2 && composed[0] == '(' && composed[length - 1] == ')' && composed.IndexOf(',') != -1)
                    {
                        string inner = StringHelper.bima(composed, 1, length - 1); // extract the middle.
                        int comma = inner.IndexOf(','); // split in two
                        result[0] = StringHelper.bima(inner, 0, comma).Trim(); // remove white space
                        result[1] = StringHelper.bima(inner, comma + 1, inner.Length).Trim(); // remove white space
                    }
                    else
                    {
                        result[0] = composed;
                    }
                }

                return result;
            }

            public override string ToString()
            {
                StringBuilder builder = new StringBuilder("(");
                builder.Append(this.first);
                builder.Append(",").Append(this.second);
                return builder.ToString();
            }
        }

        /// <summary>
        /// A mutable bag of style settings. Hidden, locked and italic have private setters, so
        /// outside code changes them only through Configure; the other settings have public getters
        /// and setters. Tint starts as Color.Empty, which ToString treats as unset.
        /// </summary>
        internal sealed class ElementStyle
        {
            private System.Drawing.Color tint = System.Drawing.Color.Empty;
            private string label;

            private ImageCacheEntry unit;
            private int kind;

            private int position;

            private int spacing;

            internal bool Boxed;

            private SymbolStyle.FillSpec fill;

            private bool hidden;

            private bool locked;

            private CellBox primaryBorder;
            private CellBox secondaryBorder;
            private string fontName;
            private bool italic;

            public ElementStyle()
            {
            }

            public bool IsHidden()
            {
                return this.hidden;
            }

            private void SetHidden(bool value)
            {
                hidden = value;
            }

            public bool IsLocked()
            {
                return this.locked;
            }

            private void SetLocked(bool value)
            {
                locked = value;
            }

            public CellBox GetPrimaryBorder()
            {
                return this.primaryBorder;
            }

            public void SetPrimaryBorder(CellBox value)
            {
                primaryBorder = value;
            }

            public CellBox GetSecondaryBorder()
            {
                return this.secondaryBorder;
            }

            public void SetSecondaryBorder(CellBox value)
            {
                secondaryBorder = value;
            }

            public string GetFontName()
            {
                return this.fontName;
            }

            public void SetFontName(string value)
            {
                fontName = value;
            }

            public bool IsItalic()
            {
                return this.italic;
            }

            private void SetItalic(bool value)
            {
                italic = value;
            }

            /// <summary>
            /// Returns false when the font name is null or when it is empty.
            /// </summary>
            public bool HasFontName()
            {
                return !string.IsNullOrEmpty(GetFontName());
            }

            /// <summary>
            /// Returns true when either flag is set or either border is non-null. Italic, font name
            /// and tint are not considered.
            /// </summary>
            public bool HasAnyDecoration()
            {
                return IsHidden() || IsLocked() || GetPrimaryBorder() != null || GetSecondaryBorder() != null;
            }

            /// <summary>
            /// Sets all five values together, overwriting each one. The setters touch separate
            /// fields, so their order has no effect.
            /// </summary>
            public void Configure(bool hiddenValue, bool lockedValue, CellBox primary, CellBox secondary, bool italicValue)
            {
                SetItalic(italicValue);
                SetHidden(hiddenValue);
                SetLocked(lockedValue);
                SetPrimaryBorder(primary);
                SetSecondaryBorder(secondary);
            }

            public System.Drawing.Color GetTint()
            {
                return this.tint;
            }

            public int GetPosition()
            {
                return this.position;
            }

            public int GetKind()
            {
                return this.kind;
            }

            public string GetLabel()
            {
                return this.label;
            }

            public ImageCacheEntry GetUnit()
            {
                return this.unit;
            }

            public SymbolStyle.FillSpec GetFill()
            {
                return this.fill;
            }

            public int GetSpacing()
            {
                return this.spacing;
            }

            public void SetTint(System.Drawing.Color value)
            {
                tint = value;
            }

            public void SetPosition(int value)
            {
                position = value;
            }

            public void SetKind(int value)
            {
                kind = value;
            }

            /// <summary>
            /// Converts the text with ParseKind first, so an unrecognized name throws before kind
            /// is changed.
            /// </summary>
            public void SetKind(string value)
            {
                SetKind(ParseKind(value));
            }

            public void SetLabel(string value)
            {
                label = value;
            }

            public void SetUnit(ImageCacheEntry value)
            {
                unit = value;
            }

            public void SetFill(SymbolStyle.FillSpec value)
            {
                fill = value;
            }

            public void SetSpacing(int value)
            {
                spacing = value;
            }

            /// <summary>
            /// Casts kind to PropertyId and returns the text name for one of four cases. Any other
            /// value throws ArgumentOutOfRangeException.
            /// </summary>
            private string KindToString()
            {
                PropertyId propertyId = (PropertyId)GetKind();

                switch (propertyId)
                {
                    case PropertyId.PR_GLYPH_ORIENTATION_VERTICAL:
                        return "glyphOrientationVertical";

                    case PropertyId.PR_GROUPING_SEPARATOR:
                        return "separators";

                    case PropertyId.PR_GROUPING_SIZE:
                        return "formatFlags";

                    case PropertyId.PR_FLOW_MAP_NAME:
                        return "FlowMapName";

                    default:
                        throw new ArgumentOutOfRangeException("PDFKey unrecognized: " + this.GetKind());
                }
            }

            /// <summary>
            /// Matches case-insensitively by lowercasing first, so "FormatFlags" and "formatflags"
            /// both give 114. Unknown text throws ArgumentOutOfRangeException, and null text throws
            /// NullReferenceException from ToLower.
            /// </summary>
            private static int ParseKind(string text)
            {
                string lower = text.ToLower();

                if (lower == "glyphorientationvertical")
                {
                    return 112;
                }
                else if (lower == "separators")
                {
                    return 113;
                }
                else if (lower == "formatflags")
                {
                    return 114;
                }
                else if (lower == "flowmapname")
                {
                    return 96;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("PDFKey unrecognized: " + text);
                }
            }

            /// <summary>
            /// Prints the color only when tint is set, and the label block only when label is
            /// non-null, with a comma between them only if both appear. The label block calls
            /// KindToString, so a style with a label but a kind outside the four known cases throws
            /// instead of printing.
            /// </summary>
            public override string ToString()
            {
                StringBuilder builder = new StringBuilder();

                // if the color is set, print it out.
                if (this.tint.IsEmpty == false)
                {
                    builder.Append("color:").Append(dhq.bbgz(this.tint));
                }

                if (this.label != null)
                {
                    if (this.tint.IsEmpty == false)
                    {
                        builder.Append(',');
                    }

                    builder.Append("PDFFont.name").Append(this.label);
                    builder.Append("PDFFont.key").Append(this.KindToString());
                    builder.Append("PDFFont.decoration").Append(this.position);
                    builder.Append("PDFFont.size").Append(this.spacing);
                }

                return builder.ToString();
            }
        }

        /// <summary>
        /// A name paired with a boolean, parsed from and printed as comma-separated key:value text.
        /// </summary>
        internal sealed class NamedFlag
        {
            private string name;

            private bool enabled;

            public NamedFlag(string name, bool enabled)
            {
                this.name = name;
                this.enabled = enabled;
            }

            /// <summary>
            /// Splits on commas with no trimming, and each part must start with "id:" or
            /// "isTagEmpty:"; 3 and 11 are the lengths of those prefixes. For
            /// "id:x,isTagEmpty:true" the result is name "x" with enabled true. A missing key
            /// leaves null or false, and a repeated key keeps its last value. An empty string, a
            /// space after a comma or any other key throws ArgumentOutOfRangeException. A
            /// non-boolean flag makes bool.Parse throw FormatException.
            /// </summary>
            protected static PropertyRegistry.NamedFlag Parse(string text)
            {
                var parts = text.Split(new char[] { ',' });

                string parsedName = null;
                bool parsedEnabled = false;

                int index = 0;
                int count = parts.Length;
                for (; index < count; index++)
                {
                    var part = parts[index];
                    if (part.StartsWith(@"id:"))
                    {
                        parsedName = part.Substring(3);
                    }
                    else if (part.StartsWith(@"isTagEmpty:"))
                    {
                        parsedEnabled = bool.Parse(part.Substring(11));
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("Unknown pdfkey for MarkedContentReference Object:" + text);
                    }
                }

                return new PropertyRegistry.NamedFlag(parsedName, parsedEnabled);
            }

            public string GetName()
            {
                return this.name;
            }

            public bool IsEnabled()
            {
                return this.enabled;
            }


            /// <summary>
            /// Writes the flag first, using bool's text form, so name "x" with enabled true gives
            /// "isTagEmpty:True,unqiueElementID:x".
            /// </summary>
            public override string ToString()
            {
                StringBuilder builder = new StringBuilder(64);
                builder.Append(@"isTagEmpty:").Append(enabled);
                builder.Append(@",unqiueElementID:").Append(name);

                return builder.ToString();
            }
        }

        /// <summary>
        /// An immutable slot record that pairs a display name with the value type expected for that
        /// property.
        /// </summary>
        private sealed class RegistryEntry
        {
            private string name;

            private System.Type valueType;

            public RegistryEntry(string name, System.Type valueType)
            {
                this.name = name;
                this.valueType = valueType;
            }

            public string GetName()
            {
                return name;
            }

            public System.Type GetValueType()
            {
                return valueType;
            }
        }
    }
}
