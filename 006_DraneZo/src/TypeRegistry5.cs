/*
 * Maps small integer slots to a name and a CLR type. The static constructor fills a fixed array
 * indexed by slot, and NameOf and TypeOf read entries back by unboxing their argument to int.
 * Names come from StringDecoder2. The nested NamedFlag and NamePair convert between values and
 * comma-separated text, and ItemOptions holds mutable display settings with a text form. Slots 1,
 * 2 and 9 register those nested types, so the lookup table and the value classes are tied
 * together.
 */
using System;
using System.Drawing;
using System.Text;

internal sealed class TypeRegistry5
{

    /// <summary>
    /// Each slot value is also its index in entries. These are public, non-readonly ints, so
    /// reassigning one after type initialization has no effect on where the entry was stored.
    /// </summary>
    public static int Slot1 = 1;
    public static int Slot2 = 2;
    public static int Slot3 = 3;
    public static int Slot4 = 4;
    public static int Slot7 = 7;
    public static int Slot8 = 8;
    public static int Slot9 = 9;
    public static int Slot10 = 10;
    public static int Slot11 = 11;
    public static int Slot12 = 12;
    public static int Slot15 = 15;
    public static int Slot16 = 16;
    public static int Slot17 = 17;
    public static int Slot18 = 18;
    public static int Slot19 = 19;
    public static int Slot20 = 20;
    public static int Slot21 = 21;
    public static int Slot22 = 22;
    public static int Slot23 = 23;
    public static int Slot24 = 24;
    public static int Slot27 = 27;
    public static int Slot28 = 28;
    public static int Slot29 = 29;
    public static int Slot30 = 30;
    public static int Slot31 = 31;
    public static int Slot32 = 32;
    public static int Slot33 = 33;

    public static int Slot34 = 34;
    public static int Slot35 = 35;
    public static int Slot36 = 36;

    public static int Slot37 = 37;
    public static int Slot38 = 38;
    public static int Slot39 = 39;
    public static int Slot40 = 40;
    public static int Slot41 = 41;
    public static int Slot42 = 42;
    public static int Slot43 = 43;
    public static int Slot44 = 44;
    public static int Slot45 = 45;
    public static int Slot46 = 46;
    public static int Slot47 = 47;
    public static int Slot48 = 48;
    public static int Slot49 = 49;
    public static int Slot50 = 50;
    public static int Slot51 = 51;
    public static int Slot52 = 52;
    public static int Slot53 = 53;
    public static int Slot54 = 54;
    public static int Slot55 = 55;
    public static int Slot56 = 56;
    /// <summary>
    /// This value sets the array length to SlotLast + 1, which is 57. Any slot registered above it
    /// would be out of range.
    /// </summary>
    public static int SlotLast = 56;
    /// <summary>
    /// Static field initializers run in textual order, so this line sees SlotLast as 56. If it were
    /// moved above SlotLast, it would read 0 and create a one-element array.
    /// </summary>
    private static readonly TypeEntry[] entries = new TypeEntry[SlotLast + 1];

    /// <summary>
    /// The runtime runs this once, before the first use of NameOf or TypeOf. Registration order
    /// does not matter because each call writes its own index. Indices 0, 5, 6, 13, 14, 25, 26, 41,
    /// 50 to 54 and 56 are never registered and stay null.
    /// </summary>
    static TypeRegistry5()
    {
        Register(Slot55, new TypeEntry(StringDecoder2.GetString(1580706934), typeof(ItemSource2)));
        Register(Slot37, new TypeEntry(StringDecoder2.GetString(1579567351), typeof(string)));
        Register(Slot1, new TypeEntry(StringDecoder2.GetString(1579567258), typeof(NamePair)));
        Register(Slot2, new TypeEntry(StringDecoder2.GetString(1579567270), typeof(NamedFlag)));
        Register(Slot3, new TypeEntry(StringDecoder2.GetString(1580697201), typeof(SymbolInfo)));
        Register(Slot4, new TypeEntry(StringDecoder2.GetString(1580726158), typeof(int)));
        Register(Slot7, new TypeEntry(StringDecoder2.GetString(1580696711), typeof(Color)));
        Register(Slot8, new TypeEntry(StringDecoder2.GetString(1579567282), typeof(string)));
        Register(Slot9, new TypeEntry(StringDecoder2.GetString(1580655000), typeof(TypeRegistry5.ItemOptions)));
        Register(Slot10, new TypeEntry(StringDecoder2.GetString(1579567936), typeof(bool)));
        Register(Slot34, new TypeEntry(StringDecoder2.GetString(1579567982), typeof(Color)));
        Register(Slot11, new TypeEntry(StringDecoder2.GetString(1579567986), typeof(bool)));
        Register(Slot35, new TypeEntry(StringDecoder2.GetString(1579567897), typeof(Color)));
        Register(Slot12, new TypeEntry(StringDecoder2.GetString(1579567906), typeof(bool)));
        Register(Slot36, new TypeEntry(StringDecoder2.GetString(1579568078), typeof(Color)));
        Register(Slot33, new TypeEntry(StringDecoder2.GetString(1580487599), typeof(bool)));
        Register(Slot15, new TypeEntry(StringDecoder2.GetString(1579568080), typeof(TextStyleKey)));
        Register(Slot16, new TypeEntry(StringDecoder2.GetString(1579568125), typeof(TextStyleKey)));
        Register(Slot17, new TypeEntry(StringDecoder2.GetString(1579568012), typeof(TextStyleKey)));
        Register(Slot18, new TypeEntry(StringDecoder2.GetString(1579568024), typeof(TextStyleKey)));
        Register(Slot19, new TypeEntry(StringDecoder2.GetString(1580658553), typeof(int)));
        Register(Slot20, new TypeEntry(StringDecoder2.GetString(1580658543), typeof(int)));
        Register(Slot21, new TypeEntry(StringDecoder2.GetString(1580658496), typeof(int)));
        Register(Slot22, new TypeEntry(StringDecoder2.GetString(1580657844), typeof(int)));
        Register(Slot23, new TypeEntry(StringDecoder2.GetString(1580693236), typeof(int)));
        Register(Slot24, new TypeEntry(StringDecoder2.GetString(1580693126), typeof(int)));
        Register(Slot27, new TypeEntry(StringDecoder2.GetString(1580718191), typeof(int)));
        Register(Slot28, new TypeEntry(StringDecoder2.GetString(1580718200), typeof(int)));
        Register(Slot29, new TypeEntry(StringDecoder2.GetString(1580674951), typeof(int)));
        Register(Slot30, new TypeEntry(StringDecoder2.GetString(1580674644), typeof(int)));
        Register(Slot31, new TypeEntry(StringDecoder2.GetString(1579568037), typeof(bool)));
        Register(Slot32, new TypeEntry(StringDecoder2.GetString(1579567693), typeof(bool)));
        Register(Slot38, new TypeEntry(StringDecoder2.GetString(1580657631), typeof(Alignment)));
        Register(Slot39, new TypeEntry(StringDecoder2.GetString(1579567706), typeof(ObjectKind4)));
        Register(Slot40, new TypeEntry(StringDecoder2.GetString(1579567735), typeof(ObjectKind4)));
        Register(Slot42, new TypeEntry(StringDecoder2.GetString(1579567633), typeof(ObjectKind4)));
        Register(Slot43, new TypeEntry(StringDecoder2.GetString(1580724666), typeof(ITimingValues)));
        Register(Slot46, new TypeEntry(StringDecoder2.GetString(1579567679), typeof(ITimingValues)));
        Register(Slot47, new TypeEntry(StringDecoder2.GetString(1579567816), typeof(ITimingValues)));
        Register(Slot44, new TypeEntry(StringDecoder2.GetString(1580674504), typeof(StyleKey4)));
        Register(Slot45, new TypeEntry(StringDecoder2.GetString(1580724613), typeof(EnumValue)));
        Register(Slot49, new TypeEntry(StringDecoder2.GetString(1579567829), typeof(int)));
        Register(Slot48, new TypeEntry(StringDecoder2.GetString(1579567840), typeof(int)));
    }

    /// <summary>
    /// A repeated slot silently replaces the earlier entry. A slot outside 0 to 56 throws
    /// IndexOutOfRangeException.
    /// </summary>
    private static void Register(int slot, TypeEntry entry)
    {
        entries[slot] = entry;
    }

    /// <summary>
    /// The argument must unbox to int; a boxed long, for example, throws InvalidCastException. An
    /// unregistered slot such as 41 holds null, so GetName throws NullReferenceException.
    /// </summary>
    public static string NameOf(object slot)
    {
        return (entries[(int)slot]).GetName();
    }

    /// <summary>
    /// Follows the same unboxing, range and null rules as NameOf.
    /// </summary>
    public static Type TypeOf(object slot)
    {
        return (entries[(int)slot]).GetClrType();
    }

    /// <summary>
    /// Holds a label and a boolean, both fixed at construction and exposed through GetLabel and
    /// IsActive.
    /// </summary>
    internal sealed class NamedFlag
    {
        private string label;

        private bool active;

        public NamedFlag(string label, bool active)
        {
            this.label = label;
            this.active = active;
        }

        /// <summary>
        /// Splits the text on commas, and each part must start with one of two decoded prefixes.
        /// For a label part, the text is kept from index 5 on; for a flag part, it is kept from
        /// index 10 and passed to bool.Parse, which throws FormatException on anything but true or
        /// false. Any other part throws ArgumentOutOfRangeException with the whole text appended. A
        /// later part overwrites an earlier one of the same kind. A missing part leaves the label
        /// null or the flag false. A label that contains a comma is split apart.
        /// </summary>
        protected static NamedFlag ParseFlag(string text)
        {
            string str = null;
            bool flag = false;
            string[] strArray = text.Split(',');
            for (int i = 0; i < strArray.Length; i++)
            {
                string part = strArray[i];
                if (part.StartsWith(StringDecoder2.GetString(1579567117)))
                {
                    str = part.Substring(5);
                }
                else if (part.StartsWith(StringDecoder2.GetString(1579567105)))
                {
                    flag = bool.Parse(part.Substring(10));
                }
                else
                {
                    throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579567120) + text);
                }
            }
            return new NamedFlag(str, flag);
        }

        public string GetLabel()
        {
            return label;
        }

        public bool IsActive()
        {
            return active;
        }

        /// <summary>
        /// Writes the flag part first, using the same prefix ParseFlag tests for, then the label
        /// behind a different decoded string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(0x40);
            builder.Append(StringDecoder2.GetString(1579567105)).Append(active);
            builder.Append(StringDecoder2.GetString(1579567327)).Append(label);
            return builder.ToString();
        }

    }

    /// <summary>
    /// Holds mutable options: a tint, a label with kind, width and offset, a data source, a
    /// picture, two fonts, source text and three flags. The pinned, collapsed and read-only flags
    /// have private setters, so outside this class they change only through Assign.
    /// </summary>
    internal sealed class ItemOptions
    {

        /// <summary>
        /// Starts as Color.Empty, and ToString checks IsEmpty to decide whether to write a tint at
        /// all.
        /// </summary>
        private System.Drawing.Color tint = System.Drawing.Color.Empty;

        private string label;

        private ImageCacheEntry dataSource;

        private int kind;

        private int width;

        private int offset;

        internal bool isVisible;

        private StyleSpec.FillBase picture;

        private bool pinned;

        private bool collapsed;

        private BlockValue primaryFont;

        private BlockValue secondaryFont;

        private string sourceText;

        private bool isReadOnly;

        public ItemOptions()
        {
        }

        public bool IsPinned()
        {
            return pinned;
        }

        private void SetPinned(bool value)
        {
            pinned = value;
        }

        public bool IsCollapsed()
        {
            return collapsed;
        }

        private void SetCollapsed(bool value)
        {
            collapsed = value;
        }

        public BlockValue GetPrimaryFont()
        {
            return primaryFont;
        }

        public void SetPrimaryFont(BlockValue value)
        {
            primaryFont = value;
        }

        public BlockValue GetSecondaryFont()
        {
            return secondaryFont;
        }

        public void SetSecondaryFont(BlockValue value)
        {
            secondaryFont = value;
        }

        public string GetSourceText()
        {
            return sourceText;
        }

        public void SetSourceText(string value)
        {
            sourceText = value;
        }

        public bool IsReadOnly()
        {
            return isReadOnly;
        }

        private void SetReadOnly(bool value)
        {
            isReadOnly = value;
        }

        public bool HasSourceText()
        {
            return (!string.IsNullOrEmpty(GetSourceText()));
        }

        /// <summary>
        /// Returns false only when the options are neither pinned nor collapsed and both fonts are
        /// null. Being pinned with no fonts still returns true.
        /// </summary>
        public bool HasAnyFont()
        {
            if ((!IsPinned() && !IsCollapsed()) && ((GetPrimaryFont() == null) && (GetSecondaryFont() == null)))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets only the three flags and the two fonts. Source text, tint, label and the other
        /// fields keep their current values.
        /// </summary>
        public void Assign(bool isPinned, bool isCollapsed, BlockValue primary, BlockValue secondary, bool readOnly)
        {
            SetReadOnly(readOnly);
            SetPinned(isPinned);
            SetCollapsed(isCollapsed);
            SetPrimaryFont(primary);
            SetSecondaryFont(secondary);
        }

        public System.Drawing.Color GetTint()
        {
            return tint;
        }

        public int GetWidth()
        {
            return width;
        }

        public int GetKind()
        {
            return kind;
        }

        public string GetLabel()
        {
            return label;
        }

        public ImageCacheEntry GetDataSource()
        {
            return dataSource;
        }

        public StyleSpec.FillBase GetPicture()
        {
            return picture;
        }

        public int GetOffset()
        {
            return offset;
        }

        public void SetTint(System.Drawing.Color value)
        {
            tint = value;
        }

        public void SetWidth(int value)
        {
            width = value;
        }

        public void SetKind(int value)
        {
            kind = value;
        }

        /// <summary>
        /// Converts the text through ParseKind, so unknown text throws before the stored kind
        /// changes.
        /// </summary>
        public void SetKind(string value)
        {
            SetKind(ParseKind(value));
        }

        public void SetLabel(string value)
        {
            label = value;
        }

        public void SetDataSource(ImageCacheEntry value)
        {
            dataSource = value;
        }

        public void SetPicture(StyleSpec.FillBase value)
        {
            picture = value;
        }

        public void SetOffset(int value)
        {
            offset = value;
        }

        /// <summary>
        /// This is the reverse of ParseKind and uses the same four decoded strings. A kind that
        /// matches none of the four PropertyId cases throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetKindName()
        {
            switch ((PropertyId)GetKind())
            {
                case PropertyId.PR_GLYPH_ORIENTATION_VERTICAL:
                    {
                        return StringDecoder2.GetString(1580681131);
                    }

                case PropertyId.PR_GROUPING_SEPARATOR:
                    {
                        return StringDecoder2.GetString(1580456091);
                    }

                case PropertyId.PR_GROUPING_SIZE:
                    {
                        return StringDecoder2.GetString(1580456104);
                    }

                case PropertyId.PR_FLOW_MAP_NAME:
                    {
                        return StringDecoder2.GetString(1580456121);
                    }

            }
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579567504) + GetKind());
        }

        /// <summary>
        /// Lowercases the input with the current culture, so matching ignores case, and a null
        /// value throws NullReferenceException. The four accepted strings map to 112, 113, 114 and
        /// 96. Anything else throws ArgumentOutOfRangeException, and the message shows the
        /// original, not the lowercased, text.
        /// </summary>
        private static int ParseKind(string value)
        {
            string lowered = value.ToLower();
            if (lowered == StringDecoder2.GetString(1580681131))
            {
                return 112;
            }
            if (lowered == StringDecoder2.GetString(1580456091))
            {
                return 113;
            }
            if (lowered == StringDecoder2.GetString(1580456104))
            {
                return 114;
            }
            if (lowered == StringDecoder2.GetString(1580456121))
            {
                return 96;
            }
            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579567504) + value);
        }

        /// <summary>
        /// The tint appears as hex via ColorParser3 only when it is not Empty. The label block adds
        /// the kind name, width and offset. A comma separates the two blocks only when both are
        /// present, and no tint and no label give an empty string. Because GetKindName throws for
        /// an unmapped kind, a labelled object needs one of the four kinds before this is called.
        /// Fonts, picture, data source and source text are never written.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            if (!tint.IsEmpty)
            {
                builder.Append(StringDecoder2.GetString(1579567543)).Append(ColorParser3.ToHexString(tint));
            }
            if (label != null)
            {
                if (!tint.IsEmpty)
                {
                    builder.Append(',');
                }
                builder.Append(StringDecoder2.GetString(1579567178)).Append(label);
                builder.Append(StringDecoder2.GetString(1579567199)).Append(GetKindName());
                builder.Append(StringDecoder2.GetString(1579567212)).Append(width);
                builder.Append(StringDecoder2.GetString(1579567202)).Append(offset);
            }
            return builder.ToString();
        }

    }

    /// <summary>
    /// Holds two mutable strings. It can be built from both parts or parsed from one parenthesized
    /// text.
    /// </summary>
    internal sealed class NamePair
    {

        private string first;

        private string second;

        public NamePair(string first, string second)
        {
            SetFirst(first);
            SetSecond(second);
        }

        /// <summary>
        /// SplitPair always returns two elements, so both indexes are in range. For unparenthesized
        /// or null text, the second part stays null.
        /// </summary>
        public NamePair(string text)
        {
            string[] array = SplitPair(text);
            SetFirst(array[0]);
            SetSecond(array[1]);
        }

        public void SetFirst(string value)
        {
            first = value;
        }

        public string GetFirst()
        {
            return first;
        }

        public void SetSecond(string value)
        {
            second = value;
        }

        public string GetSecond()
        {
            return second;
        }

        public string FormatPair()
        {
            string str = first;
            return BuildPairText(str, second);
        }

        /// <summary>
        /// Replaces null parts with empty strings, then joins a decoded prefix, the first text, a
        /// decoded separator, the second text and a decoded suffix.
        /// </summary>
        public static string BuildPairText(string firstText, string secondText)
        {
            string[] parts = new string[5];
            parts[0] = StringDecoder2.GetString(1580704169);
            parts[1] = firstText ?? string.Empty;
            parts[2] = StringDecoder2.GetString(1580709144);
            parts[3] = secondText ?? string.Empty;
            parts[4] = StringDecoder2.GetString(1580704161);
            return string.Concat(parts);
        }

        /// <summary>
        /// Splits only when the text is at least two characters long, starts with '(', ends with
        /// ')' and contains a comma. The inner slice is cut at its first comma, and both halves are
        /// trimmed, so any further commas stay in the second half. Otherwise the whole text goes to
        /// the first element. Null text returns two nulls.
        /// </summary>
        public static string[] SplitPair(string text)
        {
            string[] array = [null, null];
            if (text != null)
            {
                int length = text.Length;
                if ((length >= 2) && (text[0] == '(' && text[length - 1] == ')' && text.IndexOf(',') != -1))
                {
                    string inner = StringSlicer.Slice(text, 1, length - 1);
                    int comma = inner.IndexOf(',');
                    array[0] = StringSlicer.Slice(inner, 0, comma).Trim();
                    array[1] = StringSlicer.Slice(inner, comma + 1, inner.Length).Trim();
                }
                else
                {
                    array[0] = text;
                }
            }
            return array;
        }

        /// <summary>
        /// Uses different decoded strings than BuildPairText and does not replace nulls, so a null
        /// part appends nothing.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1579567314));
            builder.Append(first);
            builder.Append(StringDecoder2.GetString(1579567329));
            builder.Append(second);
            return builder.ToString();
        }

    }

    /// <summary>
    /// Stores the name and type passed to the primary constructor in readonly fields; one instance
    /// is created for each registration.
    /// </summary>
    private sealed class TypeEntry(string name, Type type)
    {
        private readonly string entryName = name;

        private readonly Type entryType = type;

        public string GetName()
        {
            return entryName;
        }

        public Type GetClrType()
        {
            return entryType;
        }
    }
}
