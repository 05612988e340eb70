/*
 * Defines integer- and byte-backed enumerations for CSS length units, text units, tiling, resource
 * kinds, display types, compression levels, link states and more, giving fixed numeric codes to
 * named cases.
 */
using System.ComponentModel;

[txm]
internal enum LengthUnit : int
{
    [Description("")]
    Number = 0,
    [Description("%")]
    Percent = 1,
    [Description("em")]
    Ems = 2,
    [Description("ex")]
    Exs = 3,
    [Description("px")]
    Px = 4,
    [Description("cm")]
    Cm = 5,
    [Description("mm")]
    Mm = 6,
    [Description("in")]
    In = 7,
    [Description("pt")]
    Pt = 8,
    [Description("pc")]
    Pc = 9,
    [Description("deg")]
    Deg = 10,
    [Description("rad")]
    Rad = 11,
    [Description("grad")]
    Grad = 12,
    [Description("ms")]
    Ms = 13,
    [Description("s")]
    S = 14,
    [Description("Hz")]
    Hz = 15,
    [Description("kHz")]
    Khz = 16,
    [Description("dpi")]
    Dpi = 17,
    [Description("dpcm")]
    Dpcm = 18,
    [Description("dppx")]
    Dppx = 19,
}

/// <summary>
/// Numbering differs from LengthUnit: Pt is 0 here but 8 there, In is 5 here but 7 there; only Px
/// shares its value (4), so casting between the two enums by number maps no other unit correctly.
/// </summary>
internal enum TextUnit : int
{
    Pt = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Px = 4,
    In = 5,
    Cm = 6,
    Mm = 7,
    Pc = 8,
    None = 9,
}

internal enum TileMode : int
{
    None = 0,
    Tile = 1,
    FlipX = 2,
    FlipY = 3,
    FlipXY = 4,
}

internal enum ResourceKind : int
{
    ColorSpaces = 0,
    Caches = 1,
    PredefinedCMaps = 2,
    NewTtfFonts = 3,
    SavedNewTtfFonts = 4,
    PreSavedNewTtfFonts = 5,
    Encoding = 6,
    XObject = 7,
    FontEncodedStreams = 8,
    Ifonts = 9,
    StandardIFont = 10,
    Ipdffonts = 11,
    ParsedContents = 12,
    CommandParameter = 13,
    NotResolvedNewTtfFonts = 14,
}

internal enum BoxMode : int
{
    Block = 0,
    Line = 1,
}

/// <summary>
/// Starts at 1, so default(MeasureKind) or a zeroed field holds 0, which names no member.
/// </summary>
internal enum MeasureKind : int
{
    FontRelative = 1,
    ViewportRelative = 2,
    Length = 3,
    Angle = 4,
    Time = 5,
    Frequency = 6,
    Resolution = 7,
    Percentage = 8,
}

internal enum TagKind : int
{
    NoTag = 0,
    LigTag = 1,
    ListTag = 2,
    ExtTag = 3,
}

internal enum UnaryOp : int
{
    Plus = 0,
    Minus = 1,
    BitwiseNot = 2,
    LogicalNot = 3,
    Delete = 4,
    Void = 5,
    TypeOf = 6,
    Increment = 7,
    Decrement = 8,
}

/// <summary>
/// Backed by byte; its 25 values, 0 to 24, fit well within the 0 to 255 range.
/// </summary>
internal enum DisplayType : byte
{
    Inline = 0,
    Block = 1,
    ListItem = 2,
    Compact = 3,
    InlineBlock = 4,
    Table = 5,
    InlineTable = 6,
    TableRowGroup = 7,
    TableHeaderGroup = 8,
    TableFooterGroup = 9,
    TableRow = 10,
    TableColumnGroup = 11,
    TableColumn = 12,
    TableCell = 13,
    TableCaption = 14,
    Box = 15,
    InlineBox = 16,
    Flex = 17,
    WebKitFlex = 18,
    InlineFlex = 19,
    WebKitInlineFlex = 20,
    Contents = 21,
    Grid = 22,
    InlineGrid = 23,
    None = 24,
}

/// <summary>
/// Aliases share values (None and Level0 are 0, Default and Level6 are 6), so calling ToString on 6
/// may yield either name; compare by value, not by name text.
/// </summary>
internal enum CompressionLevel : int
{
    None = 0,
    Level0 = 0,
    BestSpeed = 1,
    Level1 = 1,
    Level2 = 2,
    Level3 = 3,
    Level4 = 4,
    Level5 = 5,
    Default = 6,
    Level6 = 6,
    Level7 = 7,
    Level8 = 8,
    BestCompression = 9,
    Level9 = 9,
}

internal enum LinkState : int
{
    Unlinked = 0,
    Linking = 1,
    Linked = 2,
    Evaluating = 3,
    EvaluatingAsync = 4,
    Evaluated = 5,
}

internal enum ListKind : int
{
    BulletList = 0,
    NumberedList = 1,
}
