/// <summary>
/// Value and holder types for styling and document editing. Several CSS property values pair a byte
/// kind with an optional payload and keep static singletons for their keyword states, and most of
/// them compare through AreEqual and hash from the kind and payload. ComponentValue and CssValue2
/// choose their ToString output by kind and throw for an unknown kind. The remaining types cover a
/// grid's numbered style slots, an error code, a container stream, a SmartArt node editor, a token
/// wrapper, and some flag and marker holders.
/// </summary>
internal sealed class ComponentValue : IDisplayable {
    private readonly ComponentKind kind;
    private readonly ElementBaseType token;
    private readonly NodeSource block;
    private readonly FunctionNode function;

    private ComponentValue(ElementBaseType token, NodeSource block, FunctionNode function, ComponentKind kind) {
        this.token = token;
        this.block = block;
        this.function = function;
        this.kind = kind;
    }

    public override string ToString() {
        // Only the field matching kind is read. Any other kind throws InvalidOperationException.
        switch (kind) {
        case ComponentKind.FunctionBlock:
            return function.ToString();
        case ComponentKind.PreservedToken:
            return token.ToString();
        case ComponentKind.SimpleBlock:
            return block.ToString();
        default:
            throw new System.InvalidOperationException(StringTable.Lookup(2080201464));
        }
    }
}

internal sealed partial class SlotCollection {
    private readonly System.Collections.Generic.List<SizedPairBase> slots;
    private readonly Grid grid;
    private int index;

    /// <summary>
    /// grid is assigned and SetIndex runs before the loop. Slot numbers start at 1: count 3 creates
    /// StyleNodes for (index, 1), (index, 2) and (index, 3), each wrapped with a back reference to
    /// this collection.
    /// </summary>
    private SlotCollection(Grid grid, int index, int count) {
        this.grid = grid;
        SetIndex(index);
        slots = new System.Collections.Generic.List<SizedPairBase>(count);
        for (int i = 1; i <= count; i++) {
            slots.Add((SizedPairBase)new DualSourceStyle(this, new StyleNode(index, i, grid)));
        }
    }
}

internal sealed class ErrorCodeException : System.ApplicationException {
    /// <summary>
    /// Stays 0 unless the two-argument constructor is used.
    /// </summary>
    private int errorCode;

    public ErrorCodeException() {
    }

    public ErrorCodeException(string message) : base(message) {
    }

    public ErrorCodeException(int errorCode, string message) : base(message) {
        this.errorCode = errorCode;
    }
}

internal sealed partial class ColumnsValue : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<ColumnsValue> {
    public const string Name = "columns";
    /// <summary>
    /// 0 is auto, 1 is none, 2 is inherit and 3 is initial for the keyword singletons.
    /// </summary>
    private readonly byte kind;
    private ColumnWidthValue width;
    private ColumnCountValue count;

    private ColumnsValue(byte kind) {
        this.kind = kind;
    }

    /// <summary>
    /// Holds an explicit width and count. The keyword singletons leave both null.
    /// </summary>
    private ColumnsValue(ColumnWidthValue width, ColumnCountValue count) {
        this.width = width;
        this.count = count;
    }

    public static readonly ColumnsValue Auto = new ColumnsValue((byte)0);
    public static readonly ColumnsValue None = new ColumnsValue((byte)1);
    public static readonly ColumnsValue Inherit = new ColumnsValue((byte)2);
    public static readonly ColumnsValue Initial = new ColumnsValue((byte)3);

    public bool Equals(ColumnsValue other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object other) {
        if (other == null) {
            return false;
        }
        // Any object that is not a ColumnsValue returns false before the typed Equals runs. Null
        // is already caught above.
        return other is ColumnsValue && Equals((ColumnsValue)other);
    }

    public static bool operator ==(ColumnsValue left, ColumnsValue right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(ColumnsValue left, ColumnsValue right) {
        return !AreEqual(left, right);
    }
}

internal sealed class BlankMarker {
    public BlankMarker() {
    }
}

internal static class DefaultStyleHolder {
    /// <summary>
    /// The default rule: a selector list with a single text key from the string table, paired with
    /// a declaration set holding only the default display value.
    /// </summary>
    private static readonly BoundValueSet defaultStyle = new BoundValueSet(new SelectorList(new EntryRecord[] {
        new TextKey(StringTable.Lookup(2080118579))
    }), new DeclarationCollection((IKeywordValue2)DisplayValue.Default));
}

internal sealed class IndexHolder {
    private int index;

    public IndexHolder() {
    }
}

internal sealed partial class ValueComparer : System.Collections.Generic.IEqualityComparer<EntryRecord> {
    public ValueComparer() {
    }

    public bool Equals(EntryRecord left, EntryRecord right) {
        return AreEqual(left, right);
    }

    /// <summary>
    /// Hashes with the record's own GetHashCode, so a null record throws NullReferenceException.
    /// Equality goes through AreEqual instead, and the two must agree for hashed collections to
    /// work.
    /// </summary>
    public int GetHashCode(EntryRecord record) {
        return record.GetHashCode();
    }
}

internal sealed class StreamWrapper2 : ContainerFormatBase {
    public StreamWrapper2(string fileName, string path) : base(fileName, path, false) {
    }

    public StreamWrapper2(string fileName, System.IO.Stream stream, bool leaveOpen) : base(fileName, stream, false, leaveOpen) {
    }

    private static readonly LogHelper logger = LogHelper.Create();

    public override void Dispose() {
        if (isOpen) {
            return;
        }
        fileName = null;
        if (isLeaveOpen) {
            content.Dispose();
        }
        content = null;
        // Set last, so a second call returns at the check above.
        isOpen = true;
        OnDisposed();
    }
}

internal sealed partial class ListStyleTypeValue : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2>, System.IEquatable<ListStyleTypeValue> {
    public const string Name = "list-style-type";
    /// <summary>
    /// 0 is a predefined style, 1 is a custom name, and 2 to 5 are inherit, initial, unset and
    /// revert.
    /// </summary>
    private readonly byte kind;
    private readonly ListStyleTypeValue.PredefinedStyle predefined;
    private readonly string custom;

    private ListStyleTypeValue(byte kind) {
        this.kind = kind;
        // Keyword values still carry Disc, so hashing and comparison see a fixed predefined value.
        predefined = ListStyleTypeValue.PredefinedStyle.Disc;
    }

    private ListStyleTypeValue(ListStyleTypeValue.PredefinedStyle predefined) {
        kind = 0;
        this.predefined = predefined;
    }

    private ListStyleTypeValue(string custom) {
        kind = 1;
        this.custom = custom;
    }

    public static readonly ListStyleTypeValue Inherit = new ListStyleTypeValue((byte)2);
    public static readonly ListStyleTypeValue Circle = new ListStyleTypeValue(ListStyleTypeValue.PredefinedStyle.Circle);
    public static readonly ListStyleTypeValue Initial = new ListStyleTypeValue((byte)3);
    public static readonly ListStyleTypeValue Unset = new ListStyleTypeValue((byte)4);
    public static readonly ListStyleTypeValue Revert = new ListStyleTypeValue((byte)5);

    public bool Equals(ListStyleTypeValue other) {
        return AreEqual(this, other);
    }

    public override bool Equals(object other) {
        if (other == null) {
            return false;
        }
        ListStyleTypeValue value = other as ListStyleTypeValue;
        return AreEqual(this, value);
    }

    public override int GetHashCode() {
        // Mixes kind, predefined and custom with multiplier 397, and a byte hashes to its own
        // value. For Inherit (kind 2, Disc 0, no custom): 2 * 397 = 794, 794 ^ 0 = 794, 794 * 397
        // = 315218, then ^ 0 gives 315218.
        return (kind.GetHashCode() * 397 ^ predefined.GetHashCode()) * 397 ^ (custom != null ? custom.GetHashCode() : 0);
    }

    public static bool operator ==(ListStyleTypeValue left, ListStyleTypeValue right) {
        return AreEqual(left, right);
    }

    public static bool operator !=(ListStyleTypeValue left, ListStyleTypeValue right) {
        return !AreEqual(left, right);
    }

    /// <summary>
    /// A byte code from 0 to 15 for the list markers. Equality, the operators and the hash use only
    /// that byte, so a default PredefinedStyle equals Disc.
    /// </summary>
    internal struct PredefinedStyle : System.IEquatable<ListStyleTypeValue.PredefinedStyle> {
        private readonly byte value;

        private PredefinedStyle(byte value) {
            this.value = value;
        }

        internal static readonly ListStyleTypeValue.PredefinedStyle Disc = new ListStyleTypeValue.PredefinedStyle(0);
        internal static readonly ListStyleTypeValue.PredefinedStyle Circle = new ListStyleTypeValue.PredefinedStyle(1);
        internal static readonly ListStyleTypeValue.PredefinedStyle Square = new ListStyleTypeValue.PredefinedStyle(2);
        internal static readonly ListStyleTypeValue.PredefinedStyle Decimal = new ListStyleTypeValue.PredefinedStyle(3);
        internal static readonly ListStyleTypeValue.PredefinedStyle DecimalLeadingZero = new ListStyleTypeValue.PredefinedStyle(4);
        internal static readonly ListStyleTypeValue.PredefinedStyle LowerRoman = new ListStyleTypeValue.PredefinedStyle(5);
        internal static readonly ListStyleTypeValue.PredefinedStyle UpperRoman = new ListStyleTypeValue.PredefinedStyle(6);
        internal static readonly ListStyleTypeValue.PredefinedStyle LowerGreek = new ListStyleTypeValue.PredefinedStyle(7);
        internal static readonly ListStyleTypeValue.PredefinedStyle LowerLatin = new ListStyleTypeValue.PredefinedStyle(8);
        internal static readonly ListStyleTypeValue.PredefinedStyle UpperLatin = new ListStyleTypeValue.PredefinedStyle(9);
        internal static readonly ListStyleTypeValue.PredefinedStyle Armenian = new ListStyleTypeValue.PredefinedStyle(10);
        internal static readonly ListStyleTypeValue.PredefinedStyle Georgian = new ListStyleTypeValue.PredefinedStyle(11);
        internal static readonly ListStyleTypeValue.PredefinedStyle LowerAlpha = new ListStyleTypeValue.PredefinedStyle(12);
        internal static readonly ListStyleTypeValue.PredefinedStyle UpperAlpha = new ListStyleTypeValue.PredefinedStyle(13);
        internal static readonly ListStyleTypeValue.PredefinedStyle None = new ListStyleTypeValue.PredefinedStyle(14);
        internal static readonly ListStyleTypeValue.PredefinedStyle Reserved = new ListStyleTypeValue.PredefinedStyle(15);

        public bool Equals(ListStyleTypeValue.PredefinedStyle other) {
            return value == other.value;
        }

        public override bool Equals(object other) {
            if (other == null) {
                return false;
            }
            return other is ListStyleTypeValue.PredefinedStyle && Equals((ListStyleTypeValue.PredefinedStyle)other);
        }

        public override int GetHashCode() {
            return value.GetHashCode();
        }

        public static bool operator ==(ListStyleTypeValue.PredefinedStyle left, ListStyleTypeValue.PredefinedStyle right) {
            return left.value == right.value;
        }

        public static bool operator !=(ListStyleTypeValue.PredefinedStyle left, ListStyleTypeValue.PredefinedStyle right) {
            return !(left.value == right.value);
        }
    }
}

internal abstract partial class SmartArtNodeBase : DocumentEditorBase {
    private Aspose.Slides.SmartArt.ISmartArtNode smartArtNode;
    private SmartArtNodeBase parentNode;

    protected SmartArtNodeBase(ShapeContext context, NodeBase node) : base(context, node) {
        // Both styles are applied and the parent is linked before styleState is computed last. A
        // FindParentNode result that is not a SmartArtNodeBase becomes null through the as cast.
        this.ApplyPrimaryStyle(NodeStyleDefaults.Primary.Resolve(GetNodeKey()));
        ApplySecondaryStyle(NodeStyleDefaults.Secondary.Resolve(GetNodeKey()));
        this.SetParentNode((object)FindParentNode() as SmartArtNodeBase);
        styleState = DocumentEditorBase.ComputeStyleState((DocumentEditorBase)this);
    }
}

/// <summary>
/// Closes ReflectiveCodecBase over itself and keeps the empty GetArgumentValues, so
/// InitializeInstance searches for a non-public struct constructor with no parameters.
/// </summary>
internal sealed class DefaultInstanceLocator : ReflectiveCodecBase<DefaultInstanceLocator> {
    public DefaultInstanceLocator() {
    }
}

internal sealed class CharacterSlot : BaseRecordKind {
    private char character;

    public CharacterSlot() : base(6) {
    }
}

internal partial struct TokenWrapper : IToken, IBorder, System.IEquatable<IBorder> {
    private readonly TokenValue token;

    public TokenWrapper(TokenValue token) {
        this.token = token;
    }

    public override string ToString() {
        // The token text is placed between two string-table strings.
        return StringTable.Lookup(2080182576) + token.ToString() + StringTable.Lookup(2080126980);
    }

    public bool Equals(IBorder other) {
        if (other == null) {
            return false;
        }
        // Only another TokenWrapper can match, and the comparison then goes to EqualsCore.
        return (object)other is TokenWrapper && EqualsCore((TokenWrapper)(object)other);
    }

    public override bool Equals(object other) {
        if (other == null) {
            return false;
        }
        return other is TokenWrapper && EqualsCore((TokenWrapper)other);
    }

    public override int GetHashCode() {
        return token.GetHashCode();
    }
}

internal abstract partial class KeywordValueBase : IKeywordValue2, IKeywordValue, System.IEquatable<IKeywordValue2> {
    private readonly byte kind;
    private readonly CssColor color;

    protected KeywordValueBase() {
        kind = 0;
        // Without an explicit color, CssColor.CurrentColorInstance is used, so every constructor
        // assigns color.
        color = CssColor.CurrentColorInstance;
    }

    protected KeywordValueBase(byte kind) {
        this.kind = kind;
        color = CssColor.CurrentColorInstance;
    }

    protected KeywordValueBase(CssColor color) {
        kind = 0;
        this.color = color;
    }

    public override string ToString() {
        return Serialize();
    }

    public bool Equals(IKeywordValue2 other) {
        return AreEqual(this, (object)other);
    }

    public override bool Equals(object other) {
        return AreEqual(this, other);
    }

    public override int GetHashCode() {
        // Kind 2 with a color that hashes to h gives 794 ^ h. A null color passed to the color
        // constructor throws here.
        return kind.GetHashCode() * 397 ^ color.GetHashCode();
    }
}

internal sealed class CssValue2 {
    private readonly CssValue2.ValueKind kind;
    private readonly CssValue length;
    private readonly string keyword;

    internal CssValue2(string keyword) {
        kind = CssValue2.ValueKind.Keyword;
        // Kinds without a length hold CssValue.Empty rather than null.
        length = CssValue.Empty;
        this.keyword = keyword;
    }

    internal CssValue2(CssValue length) {
        kind = CssValue2.ValueKind.Length;
        this.length = length;
        keyword = null;
    }

    internal CssValue2(CssValue2.ValueKind kind) {
        // Accepts only the four kinds without a payload, Inherit through ImportantFlag (2 to 5).
        // Keyword and Length have their own constructors, so new CssValue2(ValueKind.Length)
        // throws.
        if ((byte)kind < 2 || (byte)kind > 5) {
            throw new System.ArgumentOutOfRangeException(StringTable.Lookup(2080262774));
        }
        this.kind = kind;
        length = CssValue.Empty;
        keyword = null;
    }

    public override string ToString() {
        // Keyword returns the stored keyword, Length returns its length's text, and the others
        // return fixed string-table strings. A value outside the enum throws
        // InvalidEnumArgumentException.
        switch (kind) {
        case CssValue2.ValueKind.Keyword:
            return keyword;
        case CssValue2.ValueKind.Inherit:
            return StringTable.Lookup(2080190613);
        case CssValue2.ValueKind.Initial:
            return StringTable.Lookup(2080190631);
        case CssValue2.ValueKind.Unset:
            return StringTable.Lookup(2080190673);
        case CssValue2.ValueKind.Length:
            return length.ToString();
        case CssValue2.ValueKind.ImportantFlag:
            return StringTable.Lookup(2080263436);
        default:
            throw new System.ComponentModel.InvalidEnumArgumentException(StringTable.Lookup(2080263453), (int)kind, typeof(CssValue2.ValueKind));
        }
    }

    internal enum ValueKind : byte {
        Keyword = 0,
        Length = 1,
        Inherit = 2,
        Initial = 3,
        Unset = 4,
        ImportantFlag = 5,
    }
}

internal sealed class PropertyFlags {
    private bool hasQuotes;
    private QuoteKind quoteKind;
    private bool isImportant;

    public PropertyFlags() {
    }
}
