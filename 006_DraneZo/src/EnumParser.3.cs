/*
 * Converts text values into the nested enumerations declared here, and turns two of those
 * enumerations back into text. Each Parse method compares its input with strings fetched from
 * ResourceStrings.gsqx by integer key, one key per parsed member, and returns the member for the
 * first test that passes. Most compare with the string == operator, which is ordinal and
 * case-sensitive, while five call Equals with the shared ignoreCaseComparison field. An unmatched
 * input raises ArgumentException in every parser except ParseVisibility, which falls back to
 * Visibility.Other. The methods keep no state besides that one field, so they can be called in any
 * order.
 */
using S = System.StringComparison;

/// <summary>
/// The methods and the field are static and the enums are nested types, so callers never need an
/// instance; internal limits use to this assembly.
/// </summary>
internal sealed class EnumParser
{
    /// <summary>
    /// Read by the five case-insensitive parsers: ParseAnchorPosition, ParseAutoToggle,
    /// ParseTextAlignment, ParseVerticalAlignment and ParseFlowDirection.
    /// InvariantCultureIgnoreCase ignores letter case under invariant-culture rules, so matching
    /// does not vary with the thread's current culture. The field is not readonly, so assigning it
    /// changes how all five parsers match, at once and for every caller.
    /// </summary>
    private static S ignoreCaseComparison = S.InvariantCultureIgnoreCase;

    /// <summary>
    /// Every enum below gives its first member 0 and lets the rest count up in declaration order,
    /// so default(T), or a field that is never assigned, holds the first member; here RefOnly is 0
    /// and RefAndDescendents is 1.
    /// </summary>
    internal enum ReferenceScope
    {
        RefOnly = 0,
        RefAndDescendents
    }

    /// <summary>
    /// ParseFontWeight reaches Normal through the same key that ParseFontPosture uses for
    /// FontPosture.Normal, so one input yields Normal in both.
    /// </summary>
    internal enum FontWeight
    {
        Normal = 0,
        Bold
    }

    /// <summary>
    /// Other (4) has no string of its own; ParseVisibility returns it for any input that matches
    /// none of the four members above it.
    /// </summary>
    internal enum Visibility
    {
        Visible = 0,
        Hidden,
        Inactive,
        Invisible,
        Other
    }

    /// <summary>
    /// Any (0) shares its lookup key with BlankState.Any and PageNumberParity.Any, and First shares
    /// its key with NavigationDirection.First.
    /// </summary>
    internal enum PageSelection
    {
        Any = 0,
        First,
        Last,
        Only,
        Rest
    }

    internal enum PostalSymbology
    {
        UsCarrier = 0,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol
    }

    /// <summary>
    /// Same two members and numbers as RequirementLevel, and both parsers use the same two keys;
    /// the types stay distinct and convert only through an explicit cast.
    /// </summary>
    internal enum Presence
    {
        Optional = 0,
        Required
    }

    /// <summary>
    /// ContentArea (1) and PageArea (2) carry the same numbers and parse keys as in OverflowTarget,
    /// but the 0 member differs: Auto here, None there.
    /// </summary>
    internal enum PageRegion
    {
        Auto = 0,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd
    }

    /// <summary>
    /// Holds the same three names as MessageLevel plus Ignore, numbered differently: Disabled 0,
    /// Error 1, Ignore 2, Warning 3 here against Warning 0, Disabled 1, Error 2 there. Casting
    /// between the two by number changes the meaning, for example Error (1) here becomes
    /// MessageLevel.Disabled.
    /// </summary>
    internal enum ValidationLevel
    {
        Disabled = 0,
        Error,
        Ignore,
        Warning
    }

    /// <summary>
    /// Left and Right share their keys with the Left and Right members parsed by ParseCaptionSide,
    /// ParseNavigationDirection and ParseTextAlignment; Even shares its key with
    /// PageNumberParity.Even.
    /// </summary>
    internal enum PageSide
    {
        Even = 0,
        Left,
        Right
    }

    internal enum ButtonHighlight
    {
        Inverted = 0,
        None,
        Outline,
        Push
    }

    internal enum ScriptLocation
    {
        Client = 0,
        Both,
        Server
    }

    internal enum IdentifierMode
    {
        Name = 0,
        None
    }

    /// <summary>
    /// Same members and numbers as AutoToggle, and both parsers use the same three keys;
    /// ParseToggleState matches case-sensitively while ParseAutoToggle ignores case.
    /// </summary>
    internal enum ToggleState
    {
        Auto = 0,
        Off,
        On
    }

    internal enum CompressionMode2
    {
        None = 0,
        FlateCompress
    }

    internal enum AlignmentTarget
    {
        ToEdge = 0,
        ToCenter
    }

    /// <summary>
    /// Members run from Default (0) to Star (6). GetCheckGlyphName and ParseCheckGlyph use
    /// different keys for every member, so a name produced by one is accepted by the other only if
    /// ResourceStrings.gsqx returns equal strings for the paired keys.
    /// </summary>
    internal enum CheckGlyph
    {
        Default = 0,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star
    }

    internal enum LayoutStrategy
    {
        Position = 0,
        LeftToRightTopBottom,
        RightToLeftTopBottom,
        Row,
        Table,
        TopToBottom
    }

    internal enum ImageFit
    {
        Fit = 0,
        Actual,
        Height,
        None,
        Width
    }

    /// <summary>
    /// Seven members, but ParseTextAlignment has branches for only the first six, so Default (6) is
    /// never produced by parsing.
    /// </summary>
    internal enum TextAlignment
    {
        Left = 0,
        Center,
        Justify,
        JustifyAll,
        Radix,
        Right,
        Default
    }

    internal enum PaginationMode
    {
        OrderedOccurrence = 0,
        DuplexPaginated,
        SimplexPaginated
    }

    internal enum SubmitFormat
    {
        Xdp = 0,
        Formdata,
        Pdf,
        Urlencoded,
        Xfd,
        Xml
    }

    /// <summary>
    /// Even (1) shares its key with PageSide.Even (0), so the same input gives different numbers in
    /// the two enums.
    /// </summary>
    internal enum PageNumberParity
    {
        Any = 0,
        Even,
        Odd
    }

    internal enum HostSetting
    {
        Host = 0,
        None
    }

    /// <summary>
    /// Twenty-seven members, Click (0) to ValidationState (26); ParseScriptEvent tests them in this
    /// same order.
    /// </summary>
    internal enum ScriptEvent
    {
        Click = 0,
        Change,
        DocClose,
        DocReady,
        Enter,
        Exit,
        Full,
        IndexChange,
        Initialize,
        MouseDown,
        MouseEnter,
        MouseExit,
        MouseUp,
        PostExecute,
        PostOpen,
        PostPrint,
        PostSave,
        PostSign,
        PostSubmit,
        PreExecute,
        PreOpen,
        PrePrint,
        PreSave,
        PreSign,
        PreSubmit,
        Ready,
        ValidationState
    }

    /// <summary>
    /// Open shares its key with AccessMode.Open, but is 1 here and 0 there.
    /// </summary>
    internal enum OpenState
    {
        Close = 0,
        Open
    }

    /// <summary>
    /// Below is 0, so an unset CaptionPlacement means Below even though Above is listed next.
    /// </summary>
    internal enum CaptionPlacement
    {
        Below = 0,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None
    }

    internal enum AutoToggle
    {
        Auto = 0,
        Off,
        On
    }

    /// <summary>
    /// Square 0 and Round 1, matching EndShape; LineCap inserts Butt between them, so Round is 2
    /// there.
    /// </summary>
    internal enum CornerStyle
    {
        Square = 0,
        Round
    }

    internal enum PageOrientation
    {
        Portrait = 0,
        Landscape
    }

    /// <summary>
    /// Top (4) and Bottom (1) share keys with VerticalAlignment2.Top (0) and
    /// VerticalAlignment2.Bottom (1).
    /// </summary>
    internal enum CaptionSide
    {
        Left = 0,
        Bottom,
        Inline,
        Right,
        Top
    }

    /// <summary>
    /// TopLeft is 0 and listed apart from TopCenter and TopRight; the other eight members run 1 to
    /// 8 in the order shown.
    /// </summary>
    internal enum AnchorPosition
    {
        TopLeft = 0,
        BottomCenter,
        BottomLeft,
        BottomRight,
        MiddleCenter,
        MiddleLeft,
        MiddleRight,
        TopCenter,
        TopRight
    }

    /// <summary>
    /// Exit (1) shares its key with ScriptEvent.Exit (5).
    /// </summary>
    internal enum SelectionAction
    {
        Select = 0,
        Exit
    }

    /// <summary>
    /// Name (2) shares its key with IdentifierMode.Name (0).
    /// </summary>
    internal enum TextSource
    {
        Custom = 0,
        Caption,
        Name,
        ToolTip
    }

    /// <summary>
    /// All (1) shares its key with LineBreakMode.All (0).
    /// </summary>
    internal enum InclusionMode
    {
        Include = 0,
        All,
        Exclude
    }

    internal enum FlowDirection
    {
        ToRight = 0,
        ToBottom,
        ToLeft,
        ToTop
    }

    internal enum ContentOrigin
    {
        Filler = 0,
        Author
    }

    internal enum PairMode
    {
        None = 0,
        Pair
    }

    internal enum EncodingType
    {
        None = 0,
        Base64,
        Package
    }

    internal enum SignatureAction
    {
        Sign = 0,
        Clear,
        Verify
    }

    /// <summary>
    /// First, Left and Right share keys with PageSelection.First and with the Left and Right
    /// members of PageSide, CaptionSide and TextAlignment.
    /// </summary>
    internal enum NavigationDirection
    {
        Next = 0,
        Back,
        Down,
        First,
        Left,
        Right,
        Up
    }

    internal enum FontPosture
    {
        Normal = 0,
        Italic
    }

    /// <summary>
    /// Same layout as CornerStyle, and ParseEndShape uses the same two keys as ParseCornerStyle.
    /// </summary>
    internal enum EndShape
    {
        Square = 0,
        Round
    }

    internal enum AttachmentMode
    {
        Link = 0,
        Embed
    }

    /// <summary>
    /// Open (0) shares its key with OpenState.Open (1).
    /// </summary>
    internal enum AccessMode
    {
        Open = 0,
        NonInteractive,
        Protected,
        ReadOnly
    }

    /// <summary>
    /// Default (3) has no branch in ParseVerticalAlignment, so parsing yields only Top, Bottom or
    /// Middle.
    /// </summary>
    internal enum VerticalAlignment2
    {
        Top = 0,
        Bottom,
        Middle,
        Default
    }

    internal enum BindingScope
    {
        Once = 0,
        DataRef,
        Global,
        None
    }

    internal enum ItemGroupType
    {
        Ordered = 0,
        Choice,
        Unordered
    }

    /// <summary>
    /// Auto (4) shares its key with the Auto members of PageRegion, ToggleState, AutoToggle and
    /// SizingMode, whose numbers are 0 or 1.
    /// </summary>
    internal enum ChecksumMethod
    {
        None = 0,
        Mod10,
        Mod10Mod11,
        Mod10Weighted,
        Auto
    }

    /// <summary>
    /// Warning is 0, so an unset MessageLevel means Warning, while an unset ValidationLevel means
    /// Disabled.
    /// </summary>
    internal enum MessageLevel
    {
        Warning = 0,
        Disabled,
        Error
    }

    internal enum BlankState
    {
        Any = 0,
        Blank,
        NotBlank
    }

    internal enum MergeAction
    {
        Import = 0,
        Remerge
    }

    internal enum HatchPattern
    {
        CrossHatch = 0,
        CrossDiagonal,
        DiagonalLeft,
        DiagonalRight,
        Vertical,
        Horizontal
    }

    internal enum LineStyle
    {
        Solid = 0,
        DashDot,
        DashDotDot,
        Dashed,
        Dotted,
        Embossed,
        Etched,
        Lowered,
        Raised
    }

    internal enum DataDirection
    {
        ExportAndImport = 0,
        ExportOnly,
        ImportOnly
    }

    /// <summary>
    /// Manual is 0 and Auto 1, the reverse of ToggleState and AutoToggle, where Auto is 0.
    /// </summary>
    internal enum SizingMode
    {
        Manual = 0,
        Auto
    }

    /// <summary>
    /// Square and Round share keys with CornerStyle and EndShape, but Round is 2 here and 1 there
    /// because Butt sits between them.
    /// </summary>
    internal enum LineCap
    {
        Square = 0,
        Butt,
        Round
    }

    internal enum ActivationTrigger
    {
        UserControl = 0,
        Always,
        MultiSelect,
        OnEntry
    }

    internal enum LineBreakMode
    {
        All = 0,
        Word
    }

    internal enum OverflowTarget
    {
        None = 0,
        ContentArea,
        PageArea
    }

    /// <summary>
    /// Same members, numbers and parse keys as Presence.
    /// </summary>
    internal enum RequirementLevel
    {
        Optional = 0,
        Required
    }

    /// <summary>
    /// Compares value with three keyed strings using ==, ordinal and case-sensitive, and returns
    /// the member for the first string that matches. An input equal to none throws
    /// ArgumentException. The other == based parsers below follow this same pattern, except
    /// ParseVisibility.
    /// </summary>
    internal static EnumParser.PageSide ParsePageSide(string value)
    {
        if (value == ResourceStrings.gsqx(643877122))
            return EnumParser.PageSide.Even;
        if (value == ResourceStrings.gsqx(643886272))
            return EnumParser.PageSide.Left;
        if (value == ResourceStrings.gsqx(643875844))
            return EnumParser.PageSide.Right;
        // The single-string ArgumentException constructor takes value as the message, not as a
        // parameter name.
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// For an input equal to the string for key 644628829, the first two tests fail and the third
    /// returns Mod10Mod11 (2) without reaching the last two. The None key here also serves the None
    /// branches of ten other parsers.
    /// </summary>
    internal static EnumParser.ChecksumMethod ParseChecksumMethod(string value)
    {
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.ChecksumMethod.None;
        if (value == ResourceStrings.gsqx(644628776))
            return EnumParser.ChecksumMethod.Mod10;
        if (value == ResourceStrings.gsqx(644628829))
            return EnumParser.ChecksumMethod.Mod10Mod11;
        if (value == ResourceStrings.gsqx(644628809))
            return EnumParser.ChecksumMethod.Mod10Weighted;
        if (value == ResourceStrings.gsqx(643888052))
            return EnumParser.ChecksumMethod.Auto;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Returns CompressionMode2 despite the method name; only two strings are accepted.
    /// </summary>
    internal static EnumParser.CompressionMode2 ParseCompressionMode(string value)
    {
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.CompressionMode2.None;
        if (value == ResourceStrings.gsqx(644628862))
            return EnumParser.CompressionMode2.FlateCompress;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// The None test comes last, after the four placement keys, and uses the key shared with other
    /// None members.
    /// </summary>
    internal static EnumParser.CaptionPlacement ParseCaptionPlacement(string value)
    {
        if (value == ResourceStrings.gsqx(644140597))
            return EnumParser.CaptionPlacement.Below;
        if (value == ResourceStrings.gsqx(644140585))
            return EnumParser.CaptionPlacement.Above;
        if (value == ResourceStrings.gsqx(644628842))
            return EnumParser.CaptionPlacement.AboveEmbedded;
        if (value == ResourceStrings.gsqx(644628886))
            return EnumParser.CaptionPlacement.BelowEmbedded;
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.CaptionPlacement.None;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Each of the four members has its own key, shared with no other parser.
    /// </summary>
    internal static EnumParser.PostalSymbology ParsePostalSymbology(string value)
    {
        if (value == ResourceStrings.gsqx(644628866))
            return EnumParser.PostalSymbology.UsCarrier;
        if (value == ResourceStrings.gsqx(644628914))
            return EnumParser.PostalSymbology.InternationalCarrier;
        if (value == ResourceStrings.gsqx(644628949))
            return EnumParser.PostalSymbology.SecureSymbol;
        if (value == ResourceStrings.gsqx(644628928))
            return EnumParser.PostalSymbology.StandardSymbol;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// None (3) is reached through the shared None key; Once, DataRef and Global each have their
    /// own.
    /// </summary>
    internal static EnumParser.BindingScope ParseBindingScope(string value)
    {
        if (value == ResourceStrings.gsqx(644139471))
            return EnumParser.BindingScope.Once;
        if (value == ResourceStrings.gsqx(644498377))
            return EnumParser.BindingScope.DataRef;
        if (value == ResourceStrings.gsqx(644309626))
            return EnumParser.BindingScope.Global;
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.BindingScope.None;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Open uses the key shared with ParseAccessMode, where it yields AccessMode.Open.
    /// </summary>
    internal static EnumParser.OpenState ParseOpenState(string value)
    {
        if (value == ResourceStrings.gsqx(644628973))
            return EnumParser.OpenState.Close;
        if (value == ResourceStrings.gsqx(644124296))
            return EnumParser.OpenState.Open;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Never throws on an unknown string: any input that fails the four tests, including one that
    /// differs from a key's string only in letter case, returns Visibility.Other (4).
    /// </summary>
    internal static EnumParser.Visibility ParseVisibility(string value)
    {
        if (value == ResourceStrings.gsqx(644000181))
            return EnumParser.Visibility.Visible;
        if (value == ResourceStrings.gsqx(643833239))
            return EnumParser.Visibility.Hidden;
        if (value == ResourceStrings.gsqx(644628961))
            return EnumParser.Visibility.Inactive;
        if (value == ResourceStrings.gsqx(644358478))
            return EnumParser.Visibility.Invisible;
        return EnumParser.Visibility.Other;
    }

    /// <summary>
    /// Auto is tested first through the key shared with other Auto members; ContentArea and
    /// PageArea use the keys ParseOverflowTarget also tests.
    /// </summary>
    internal static EnumParser.PageRegion ParsePageRegion(string value)
    {
        if (value == ResourceStrings.gsqx(643888052))
            return EnumParser.PageRegion.Auto;
        if (value == ResourceStrings.gsqx(644629387))
            return EnumParser.PageRegion.ContentArea;
        if (value == ResourceStrings.gsqx(644726288))
            return EnumParser.PageRegion.PageArea;
        if (value == ResourceStrings.gsqx(644726279))
            return EnumParser.PageRegion.PageEven;
        if (value == ResourceStrings.gsqx(644726326))
            return EnumParser.PageRegion.PageOdd;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// None is reached through the shared None key; the other three members have their own keys.
    /// </summary>
    internal static EnumParser.ButtonHighlight ParseButtonHighlight(string value)
    {
        if (value == ResourceStrings.gsqx(644628508))
            return EnumParser.ButtonHighlight.Inverted;
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.ButtonHighlight.None;
        if (value == ResourceStrings.gsqx(643839575))
            return EnumParser.ButtonHighlight.Outline;
        if (value == ResourceStrings.gsqx(644726308))
            return EnumParser.ButtonHighlight.Push;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Shares the Disabled, Error and Warning keys with ParseMessageLevel; only Ignore is unique to
    /// this parser, and the returned numbers differ from MessageLevel's.
    /// </summary>
    internal static EnumParser.ValidationLevel ParseValidationLevel(string value)
    {
        if (value == ResourceStrings.gsqx(644121383))
            return EnumParser.ValidationLevel.Disabled;
        if (value == ResourceStrings.gsqx(644045270))
            return EnumParser.ValidationLevel.Error;
        if (value == ResourceStrings.gsqx(643852275))
            return EnumParser.ValidationLevel.Ignore;
        if (value == ResourceStrings.gsqx(644726367))
            return EnumParser.ValidationLevel.Warning;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Left and Right use the keys of PageSide, and Top and Bottom those of ParseVerticalAlignment,
    /// but here the match is case-sensitive while ParseVerticalAlignment ignores case.
    /// </summary>
    internal static EnumParser.CaptionSide ParseCaptionSide(string value)
    {
        if (value == ResourceStrings.gsqx(643886272))
            return EnumParser.CaptionSide.Left;
        if (value == ResourceStrings.gsqx(643875863))
            return EnumParser.CaptionSide.Bottom;
        if (value == ResourceStrings.gsqx(643863172))
            return EnumParser.CaptionSide.Inline;
        if (value == ResourceStrings.gsqx(643875844))
            return EnumParser.CaptionSide.Right;
        if (value == ResourceStrings.gsqx(643863089))
            return EnumParser.CaptionSide.Top;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Identical keys and order to ParseRequirementLevel, so the two differ only in the enum type
    /// returned.
    /// </summary>
    internal static EnumParser.Presence ParsePresence(string value)
    {
        if (value == ResourceStrings.gsqx(644199951))
            return EnumParser.Presence.Optional;
        if (value == ResourceStrings.gsqx(644199960))
            return EnumParser.Presence.Required;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Maps a member back to a string. The Default case and the default arm return the same keyed
    /// string, so a value cast from an undefined number, for example (CheckGlyph)9, gives the same
    /// result as CheckGlyph.Default.
    /// </summary>
    internal static string GetCheckGlyphName(EnumParser.CheckGlyph value)
    {
        switch (value)
        {
          case EnumParser.CheckGlyph.Default:
              return ResourceStrings.gsqx(643881550);
          case EnumParser.CheckGlyph.Check:
              return ResourceStrings.gsqx(644379349);
          case EnumParser.CheckGlyph.Circle:
              return ResourceStrings.gsqx(644358766);
          case EnumParser.CheckGlyph.Cross:
              return ResourceStrings.gsqx(644379337);
          case EnumParser.CheckGlyph.Diamond:
              return ResourceStrings.gsqx(644353605);
          case EnumParser.CheckGlyph.Square:
              return ResourceStrings.gsqx(644331738);
          case EnumParser.CheckGlyph.Star:
              return ResourceStrings.gsqx(644379389);
          default:
              return ResourceStrings.gsqx(643881550);
        }
    }

    /// <summary>
    /// Square's key is the one GetCheckGlyphName returns for CheckGlyph.Square. Any value other
    /// than Round, including an undefined cast such as (CornerStyle)5, gets the Square string.
    /// Neither key is one that ParseCornerStyle tests.
    /// </summary>
    internal static string GetCornerStyleName(EnumParser.CornerStyle value)
    {
        if (value == EnumParser.CornerStyle.Square)
            return ResourceStrings.gsqx(644331738);
        if (value == EnumParser.CornerStyle.Round)
            return ResourceStrings.gsqx(644163757);
        return ResourceStrings.gsqx(644331738);
    }

    /// <summary>
    /// Tests the seven members in declaration order; Square uses the key also tested by
    /// ParseCornerStyle, ParseEndShape and ParseLineCap.
    /// </summary>
    internal static EnumParser.CheckGlyph ParseCheckGlyph(string value)
    {
        if (value == ResourceStrings.gsqx(643868699))
            return EnumParser.CheckGlyph.Default;
        if (value == ResourceStrings.gsqx(644103173))
            return EnumParser.CheckGlyph.Check;
        if (value == ResourceStrings.gsqx(644013457))
            return EnumParser.CheckGlyph.Circle;
        if (value == ResourceStrings.gsqx(644137021))
            return EnumParser.CheckGlyph.Cross;
        if (value == ResourceStrings.gsqx(644016669))
            return EnumParser.CheckGlyph.Diamond;
        if (value == ResourceStrings.gsqx(644141657))
            return EnumParser.CheckGlyph.Square;
        if (value == ResourceStrings.gsqx(644726349))
            return EnumParser.CheckGlyph.Star;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Same two keys and order as ParseEndShape and the Square and Round tests of ParseLineCap, so
    /// one input yields Square or Round in all three.
    /// </summary>
    internal static EnumParser.CornerStyle ParseCornerStyle(string value)
    {
        if (value == ResourceStrings.gsqx(644141657))
            return EnumParser.CornerStyle.Square;
        if (value == ResourceStrings.gsqx(644141605))
            return EnumParser.CornerStyle.Round;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Exit uses the key ParseScriptEvent also tests for ScriptEvent.Exit.
    /// </summary>
    internal static EnumParser.SelectionAction ParseSelectionAction(string value)
    {
        if (value == ResourceStrings.gsqx(644044543))
            return EnumParser.SelectionAction.Select;
        if (value == ResourceStrings.gsqx(644314622))
            return EnumParser.SelectionAction.Exit;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// UserControl (0) is tested first; each of the four members has its own key.
    /// </summary>
    internal static EnumParser.ActivationTrigger ParseActivationTrigger(string value)
    {
        if (value == ResourceStrings.gsqx(644726336))
            return EnumParser.ActivationTrigger.UserControl;
        if (value == ResourceStrings.gsqx(643841922))
            return EnumParser.ActivationTrigger.Always;
        if (value == ResourceStrings.gsqx(644726386))
            return EnumParser.ActivationTrigger.MultiSelect;
        if (value == ResourceStrings.gsqx(644726428))
            return EnumParser.ActivationTrigger.OnEntry;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Three distinct keys, one per direction; the result is 0, 1 or 2 in the order tested.
    /// </summary>
    internal static EnumParser.DataDirection ParseDataDirection(string value)
    {
        if (value == ResourceStrings.gsqx(644726418))
            return EnumParser.DataDirection.ExportAndImport;
        if (value == ResourceStrings.gsqx(644726456))
            return EnumParser.DataDirection.ExportOnly;
        if (value == ResourceStrings.gsqx(644726441))
            return EnumParser.DataDirection.ImportOnly;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Mirrors ParseCornerStyle key for key, returning EndShape instead.
    /// </summary>
    internal static EnumParser.EndShape ParseEndShape(string value)
    {
        if (value == ResourceStrings.gsqx(644141657))
            return EnumParser.EndShape.Square;
        if (value == ResourceStrings.gsqx(644141605))
            return EnumParser.EndShape.Round;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Nine tests, from Solid (0) to Raised (8), in declaration order, so the number returned
    /// equals the position of the test that matched minus one.
    /// </summary>
    internal static EnumParser.LineStyle ParseLineStyle(string value)
    {
        if (value == ResourceStrings.gsqx(643887959))
            return EnumParser.LineStyle.Solid;
        if (value == ResourceStrings.gsqx(644726490))
            return EnumParser.LineStyle.DashDot;
        if (value == ResourceStrings.gsqx(644726526))
            return EnumParser.LineStyle.DashDotDot;
        if (value == ResourceStrings.gsqx(643887906))
            return EnumParser.LineStyle.Dashed;
        if (value == ResourceStrings.gsqx(643887917))
            return EnumParser.LineStyle.Dotted;
        if (value == ResourceStrings.gsqx(644147425))
            return EnumParser.LineStyle.Embossed;
        if (value == ResourceStrings.gsqx(644726511))
            return EnumParser.LineStyle.Etched;
        if (value == ResourceStrings.gsqx(644726472))
            return EnumParser.LineStyle.Lowered;
        if (value == ResourceStrings.gsqx(644726556))
            return EnumParser.LineStyle.Raised;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Same keys as ParseAutoToggle, but an input that differs from a key's string only in letter
    /// case is rejected here.
    /// </summary>
    internal static EnumParser.ToggleState ParseToggleState(string value)
    {
        if (value == ResourceStrings.gsqx(643888052))
            return EnumParser.ToggleState.Auto;
        if (value == ResourceStrings.gsqx(643841735))
            return EnumParser.ToggleState.Off;
        if (value == ResourceStrings.gsqx(643841785))
            return EnumParser.ToggleState.On;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// None is reached through the shared None key, so an input that gives ChecksumMethod.None
    /// gives HostSetting.None (1) here.
    /// </summary>
    internal static EnumParser.HostSetting ParseHostSetting(string value)
    {
        if (value == ResourceStrings.gsqx(644125912))
            return EnumParser.HostSetting.Host;
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.HostSetting.None;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// An input that differs from a key's string only in letter case still matches. Because value
    /// is the receiver of Equals, a null input throws NullReferenceException at the first test
    /// instead of reaching the ArgumentException; the same holds for the other four
    /// case-insensitive parsers.
    /// </summary>
    internal static EnumParser.AnchorPosition ParseAnchorPosition(string value)
    {
        if (value.Equals(ResourceStrings.gsqx(644201322), ignoreCaseComparison)) return EnumParser.AnchorPosition.TopLeft;
        if (value.Equals(ResourceStrings.gsqx(644726545), ignoreCaseComparison)) return EnumParser.AnchorPosition.BottomCenter;
        if (value.Equals(ResourceStrings.gsqx(644201359), ignoreCaseComparison)) return EnumParser.AnchorPosition.BottomLeft;
        if (value.Equals(ResourceStrings.gsqx(644201400), ignoreCaseComparison)) return EnumParser.AnchorPosition.BottomRight;
        if (value.Equals(ResourceStrings.gsqx(644726588), ignoreCaseComparison)) return EnumParser.AnchorPosition.MiddleCenter;
        if (value.Equals(ResourceStrings.gsqx(644726575), ignoreCaseComparison)) return EnumParser.AnchorPosition.MiddleLeft;
        if (value.Equals(ResourceStrings.gsqx(644726616), ignoreCaseComparison)) return EnumParser.AnchorPosition.MiddleRight;
        if (value.Equals(ResourceStrings.gsqx(644726602), ignoreCaseComparison)) return EnumParser.AnchorPosition.TopCenter;
        if (value.Equals(ResourceStrings.gsqx(644201368), ignoreCaseComparison)) return EnumParser.AnchorPosition.TopRight;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Square and Round use the keys of ParseCornerStyle, with Butt tested between them; Round
    /// comes out as 2 here, not 1.
    /// </summary>
    internal static EnumParser.LineCap ParseLineCap(string value)
    {
        if (value == ResourceStrings.gsqx(644141657))
            return EnumParser.LineCap.Square;
        if (value == ResourceStrings.gsqx(644142447))
            return EnumParser.LineCap.Butt;
        if (value == ResourceStrings.gsqx(644141605))
            return EnumParser.LineCap.Round;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Tests 27 keys in the enum's declaration order, so matching ValidationState takes all 27
    /// comparisons. Exit uses the key shared with ParseSelectionAction.
    /// </summary>
    internal static EnumParser.ScriptEvent ParseScriptEvent(string value)
    {
        if (value == ResourceStrings.gsqx(644131211))
            return EnumParser.ScriptEvent.Click;
        if (value == ResourceStrings.gsqx(644131222))
            return EnumParser.ScriptEvent.Change;
        if (value == ResourceStrings.gsqx(644726626))
            return EnumParser.ScriptEvent.DocClose;
        if (value == ResourceStrings.gsqx(644726673))
            return EnumParser.ScriptEvent.DocReady;
        if (value == ResourceStrings.gsqx(644726650))
            return EnumParser.ScriptEvent.Enter;
        if (value == ResourceStrings.gsqx(644314622))
            return EnumParser.ScriptEvent.Exit;
        if (value == ResourceStrings.gsqx(644143635))
            return EnumParser.ScriptEvent.Full;
        if (value == ResourceStrings.gsqx(644726724))
            return EnumParser.ScriptEvent.IndexChange;
        if (value == ResourceStrings.gsqx(644207564))
            return EnumParser.ScriptEvent.Initialize;
        if (value == ResourceStrings.gsqx(644725811))
            return EnumParser.ScriptEvent.MouseDown;
        if (value == ResourceStrings.gsqx(644726752))
            return EnumParser.ScriptEvent.MouseEnter;
        if (value == ResourceStrings.gsqx(644725795))
            return EnumParser.ScriptEvent.MouseExit;
        if (value == ResourceStrings.gsqx(644725875))
            return EnumParser.ScriptEvent.MouseUp;
        if (value == ResourceStrings.gsqx(644726774))
            return EnumParser.ScriptEvent.PostExecute;
        if (value == ResourceStrings.gsqx(644726656))
            return EnumParser.ScriptEvent.PostOpen;
        if (value == ResourceStrings.gsqx(644725843))
            return EnumParser.ScriptEvent.PostPrint;
        if (value == ResourceStrings.gsqx(644726711))
            return EnumParser.ScriptEvent.PostSave;
        if (value == ResourceStrings.gsqx(644726694))
            return EnumParser.ScriptEvent.PostSign;
        if (value == ResourceStrings.gsqx(644725777))
            return EnumParser.ScriptEvent.PostSubmit;
        if (value == ResourceStrings.gsqx(644725762))
            return EnumParser.ScriptEvent.PreExecute;
        if (value == ResourceStrings.gsqx(644725857))
            return EnumParser.ScriptEvent.PreOpen;
        if (value == ResourceStrings.gsqx(644726741))
            return EnumParser.ScriptEvent.PrePrint;
        if (value == ResourceStrings.gsqx(644725911))
            return EnumParser.ScriptEvent.PreSave;
        if (value == ResourceStrings.gsqx(644725893))
            return EnumParser.ScriptEvent.PreSign;
        if (value == ResourceStrings.gsqx(644725827))
            return EnumParser.ScriptEvent.PreSubmit;
        if (value == ResourceStrings.gsqx(644726638))
            return EnumParser.ScriptEvent.Ready;
        if (value == ResourceStrings.gsqx(644725947))
            return EnumParser.ScriptEvent.ValidationState;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Two keys; RefOnly (0) is tested before RefAndDescendents (1).
    /// </summary>
    internal static EnumParser.ReferenceScope ParseReferenceScope(string value)
    {
        if (value == ResourceStrings.gsqx(644725921))
            return EnumParser.ReferenceScope.RefOnly;
        if (value == ResourceStrings.gsqx(644725975))
            return EnumParser.ReferenceScope.RefAndDescendents;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Open is tested first through the key shared with ParseOpenState; the other three members
    /// have their own keys.
    /// </summary>
    internal static EnumParser.AccessMode ParseAccessMode(string value)
    {
        if (value == ResourceStrings.gsqx(644124296))
            return EnumParser.AccessMode.Open;
        if (value == ResourceStrings.gsqx(644726015))
            return EnumParser.AccessMode.NonInteractive;
        if (value == ResourceStrings.gsqx(644725988))
            return EnumParser.AccessMode.Protected;
        if (value == ResourceStrings.gsqx(644121039))
            return EnumParser.AccessMode.ReadOnly;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Six tests, from Position (0) to TopToBottom (5), in declaration order.
    /// </summary>
    internal static EnumParser.LayoutStrategy ParseLayoutStrategy(string value)
    {
        if (value == ResourceStrings.gsqx(643885619))
            return EnumParser.LayoutStrategy.Position;
        if (value == ResourceStrings.gsqx(643999511))
            return EnumParser.LayoutStrategy.LeftToRightTopBottom;
        if (value == ResourceStrings.gsqx(644138672))
            return EnumParser.LayoutStrategy.RightToLeftTopBottom;
        if (value == ResourceStrings.gsqx(644133672))
            return EnumParser.LayoutStrategy.Row;
        if (value == ResourceStrings.gsqx(643832474))
            return EnumParser.LayoutStrategy.Table;
        if (value == ResourceStrings.gsqx(644138660))
            return EnumParser.LayoutStrategy.TopToBottom;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// None uses the shared None key; Pair has its own.
    /// </summary>
    internal static EnumParser.PairMode ParsePairMode(string value)
    {
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.PairMode.None;
        if (value == ResourceStrings.gsqx(644726036))
            return EnumParser.PairMode.Pair;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// All uses the key shared with ParseInclusionMode, where it gives InclusionMode.All (1)
    /// instead of 0.
    /// </summary>
    internal static EnumParser.LineBreakMode ParseLineBreakMode(string value)
    {
        if (value == ResourceStrings.gsqx(644032810))
            return EnumParser.LineBreakMode.All;
        if (value == ResourceStrings.gsqx(644498784))
            return EnumParser.LineBreakMode.Word;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Normal uses the key also tested by ParseFontWeight; Italic has its own.
    /// </summary>
    internal static EnumParser.FontPosture ParseFontPosture(string value)
    {
        if (value == ResourceStrings.gsqx(643840113))
            return EnumParser.FontPosture.Normal;
        if (value == ResourceStrings.gsqx(643863279))
            return EnumParser.FontPosture.Italic;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Normal uses the key also tested by ParseFontPosture; Bold has its own.
    /// </summary>
    internal static EnumParser.FontWeight ParseFontWeight(string value)
    {
        if (value == ResourceStrings.gsqx(643840113))
            return EnumParser.FontWeight.Normal;
        if (value == ResourceStrings.gsqx(643863245))
            return EnumParser.FontWeight.Bold;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Link (0) is tested before Embed (1).
    /// </summary>
    internal static EnumParser.AttachmentMode ParseAttachmentMode(string value)
    {
        if (value == ResourceStrings.gsqx(643833201))
            return EnumParser.AttachmentMode.Link;
        if (value == ResourceStrings.gsqx(644039260))
            return EnumParser.AttachmentMode.Embed;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// None uses the shared None key, and ContentArea and PageArea the keys of ParsePageRegion, so
    /// every string accepted here is also accepted by ParseButtonHighlight or ParsePageRegion.
    /// </summary>
    internal static EnumParser.OverflowTarget ParseOverflowTarget(string value)
    {
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.OverflowTarget.None;
        if (value == ResourceStrings.gsqx(644629387))
            return EnumParser.OverflowTarget.ContentArea;
        if (value == ResourceStrings.gsqx(644726288))
            return EnumParser.OverflowTarget.PageArea;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// All is tested second through the key shared with ParseLineBreakMode.
    /// </summary>
    internal static EnumParser.InclusionMode ParseInclusionMode(string value)
    {
        if (value == ResourceStrings.gsqx(644726031))
            return EnumParser.InclusionMode.Include;
        if (value == ResourceStrings.gsqx(644032810))
            return EnumParser.InclusionMode.All;
        if (value == ResourceStrings.gsqx(644726077))
            return EnumParser.InclusionMode.Exclude;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Same three keys as ParseToggleState, matched ignoring case, so an input that
    /// ParseToggleState rejects for case alone is accepted here.
    /// </summary>
    internal static EnumParser.AutoToggle ParseAutoToggle(string value)
    {
        if (value.Equals(ResourceStrings.gsqx(643888052), ignoreCaseComparison)) return EnumParser.AutoToggle.Auto;
        if (value.Equals(ResourceStrings.gsqx(643841735), ignoreCaseComparison)) return EnumParser.AutoToggle.Off;
        if (value.Equals(ResourceStrings.gsqx(643841785), ignoreCaseComparison)) return EnumParser.AutoToggle.On;
        // The message comes from key 643876569 rather than from the input, so the rejected value
        // is not carried in the exception; ParseTextAlignment throws with the same message.
        throw (new System.ArgumentException(ResourceStrings.gsqx(643876569)));
    }

    /// <summary>
    /// Any uses the key shared with ParsePageNumberParity and ParsePageSelection, where it also
    /// gives Any (0).
    /// </summary>
    internal static EnumParser.BlankState ParseBlankState(string value)
    {
        if (value == ResourceStrings.gsqx(643851735))
            return EnumParser.BlankState.Any;
        if (value == ResourceStrings.gsqx(643959649))
            return EnumParser.BlankState.Blank;
        if (value == ResourceStrings.gsqx(644726067))
            return EnumParser.BlankState.NotBlank;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Any and Even use shared keys; Even yields 1 here but 0 from ParsePageSide.
    /// </summary>
    internal static EnumParser.PageNumberParity ParsePageNumberParity(string value)
    {
        if (value == ResourceStrings.gsqx(643851735))
            return EnumParser.PageNumberParity.Any;
        if (value == ResourceStrings.gsqx(643877122))
            return EnumParser.PageNumberParity.Even;
        if (value == ResourceStrings.gsqx(643877128))
            return EnumParser.PageNumberParity.Odd;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Any and First use shared keys; Last, Only and Rest have keys of their own.
    /// </summary>
    internal static EnumParser.PageSelection ParsePageSelection(string value)
    {
        if (value == ResourceStrings.gsqx(643851735))
            return EnumParser.PageSelection.Any;
        if (value == ResourceStrings.gsqx(643883751))
            return EnumParser.PageSelection.First;
        if (value == ResourceStrings.gsqx(643853675))
            return EnumParser.PageSelection.Last;
        if (value == ResourceStrings.gsqx(644199795))
            return EnumParser.PageSelection.Only;
        if (value == ResourceStrings.gsqx(643883803))
            return EnumParser.PageSelection.Rest;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Three distinct keys, results 0 to 2 in the order tested.
    /// </summary>
    internal static EnumParser.PaginationMode ParsePaginationMode(string value)
    {
        if (value == ResourceStrings.gsqx(644726050))
            return EnumParser.PaginationMode.OrderedOccurrence;
        if (value == ResourceStrings.gsqx(644726090))
            return EnumParser.PaginationMode.DuplexPaginated;
        if (value == ResourceStrings.gsqx(644726128))
            return EnumParser.PaginationMode.SimplexPaginated;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Six case-insensitive tests; Left and Right use keys that ParseCaptionSide and
    /// ParseNavigationDirection match case-sensitively. TextAlignment.Default has no test, so it is
    /// never returned.
    /// </summary>
    internal static EnumParser.TextAlignment ParseTextAlignment(string value)
    {
        if (value.Equals(ResourceStrings.gsqx(643886272), ignoreCaseComparison)) return EnumParser.TextAlignment.Left;
        if (value.Equals(ResourceStrings.gsqx(643875737), ignoreCaseComparison)) return EnumParser.TextAlignment.Center;
        if (value.Equals(ResourceStrings.gsqx(643862345), ignoreCaseComparison)) return EnumParser.TextAlignment.Justify;
        if (value.Equals(ResourceStrings.gsqx(644378580), ignoreCaseComparison)) return EnumParser.TextAlignment.JustifyAll;
        if (value.Equals(ResourceStrings.gsqx(644378565), ignoreCaseComparison)) return EnumParser.TextAlignment.Radix;
        if (value.Equals(ResourceStrings.gsqx(643875844), ignoreCaseComparison)) return EnumParser.TextAlignment.Right;
        throw (new System.ArgumentException(ResourceStrings.gsqx(643876569)));
    }

    /// <summary>
    /// Top and Bottom use the ParseCaptionSide keys but give 0 and 1 here, against 4 and 1 there;
    /// VerticalAlignment2.Default has no test.
    /// </summary>
    internal static EnumParser.VerticalAlignment2 ParseVerticalAlignment(string value)
    {
        if (value.Equals(ResourceStrings.gsqx(643863089), ignoreCaseComparison)) return EnumParser.VerticalAlignment2.Top;
        if (value.Equals(ResourceStrings.gsqx(643875863), ignoreCaseComparison)) return EnumParser.VerticalAlignment2.Bottom;
        if (value.Equals(ResourceStrings.gsqx(643853979), ignoreCaseComparison)) return EnumParser.VerticalAlignment2.Middle;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Six tests, from CrossHatch (0) to Horizontal (5), in declaration order.
    /// </summary>
    internal static EnumParser.HatchPattern ParseHatchPattern(string value)
    {
        if (value == ResourceStrings.gsqx(644726175))
            return EnumParser.HatchPattern.CrossHatch;
        if (value == ResourceStrings.gsqx(644726152))
            return EnumParser.HatchPattern.CrossDiagonal;
        if (value == ResourceStrings.gsqx(644726196))
            return EnumParser.HatchPattern.DiagonalLeft;
        if (value == ResourceStrings.gsqx(644726183))
            return EnumParser.HatchPattern.DiagonalRight;
        if (value == ResourceStrings.gsqx(643832526))
            return EnumParser.HatchPattern.Vertical;
        if (value == ResourceStrings.gsqx(643832573))
            return EnumParser.HatchPattern.Horizontal;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// ToEdge (0) is tested before ToCenter (1).
    /// </summary>
    internal static EnumParser.AlignmentTarget ParseAlignmentTarget(string value)
    {
        if (value == ResourceStrings.gsqx(644726227))
            return EnumParser.AlignmentTarget.ToEdge;
        if (value == ResourceStrings.gsqx(644726208))
            return EnumParser.AlignmentTarget.ToCenter;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Sign, Clear and Verify each have their own key; the result is 0, 1 or 2.
    /// </summary>
    internal static EnumParser.SignatureAction ParseSignatureAction(string value)
    {
        if (value == ResourceStrings.gsqx(644726263))
            return EnumParser.SignatureAction.Sign;
        if (value == ResourceStrings.gsqx(643876636))
            return EnumParser.SignatureAction.Clear;
        if (value == ResourceStrings.gsqx(644726250))
            return EnumParser.SignatureAction.Verify;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Auto uses the key shared with other Auto members but yields 1 here, while ToggleState.Auto
    /// and PageRegion.Auto are 0.
    /// </summary>
    internal static EnumParser.SizingMode ParseSizingMode(string value)
    {
        if (value == ResourceStrings.gsqx(644138075))
            return EnumParser.SizingMode.Manual;
        if (value == ResourceStrings.gsqx(643888052))
            return EnumParser.SizingMode.Auto;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Name uses the key shared with ParseTextSource, and None the shared None key.
    /// </summary>
    internal static EnumParser.IdentifierMode ParseIdentifierMode(string value)
    {
        if (value == ResourceStrings.gsqx(643866570))
            return EnumParser.IdentifierMode.Name;
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.IdentifierMode.None;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Three distinct keys; Ordered (0) is tested first.
    /// </summary>
    internal static EnumParser.ItemGroupType ParseItemGroupType(string value)
    {
        if (value == ResourceStrings.gsqx(644725279))
            return EnumParser.ItemGroupType.Ordered;
        if (value == ResourceStrings.gsqx(644725261))
            return EnumParser.ItemGroupType.Choice;
        if (value == ResourceStrings.gsqx(644725250))
            return EnumParser.ItemGroupType.Unordered;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Six tests, from Xdp (0) to Xml (5), in declaration order.
    /// </summary>
    internal static EnumParser.SubmitFormat ParseSubmitFormat(string value)
    {
        if (value == ResourceStrings.gsqx(644529109))
            return EnumParser.SubmitFormat.Xdp;
        if (value == ResourceStrings.gsqx(644725298))
            return EnumParser.SubmitFormat.Formdata;
        if (value == ResourceStrings.gsqx(643865208))
            return EnumParser.SubmitFormat.Pdf;
        if (value == ResourceStrings.gsqx(644725281))
            return EnumParser.SubmitFormat.Urlencoded;
        if (value == ResourceStrings.gsqx(644725330))
            return EnumParser.SubmitFormat.Xfd;
        if (value == ResourceStrings.gsqx(643881518))
            return EnumParser.SubmitFormat.Xml;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Next is tested first; First, Left and Right use keys shared with ParsePageSelection and the
    /// Left and Right parsers, and Up is tested last.
    /// </summary>
    internal static EnumParser.NavigationDirection ParseNavigationDirection(string value)
    {
        if (value == ResourceStrings.gsqx(643833214))
            return EnumParser.NavigationDirection.Next;
        if (value == ResourceStrings.gsqx(644137672))
            return EnumParser.NavigationDirection.Back;
        if (value == ResourceStrings.gsqx(644725316))
            return EnumParser.NavigationDirection.Down;
        if (value == ResourceStrings.gsqx(643883751))
            return EnumParser.NavigationDirection.First;
        if (value == ResourceStrings.gsqx(643886272))
            return EnumParser.NavigationDirection.Left;
        if (value == ResourceStrings.gsqx(643875844))
            return EnumParser.NavigationDirection.Right;
        if (value == ResourceStrings.gsqx(644725375))
            return EnumParser.NavigationDirection.Up;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Uses ParseValidationLevel's keys for Warning, Disabled and Error but has no Ignore test. An
    /// input that gives ValidationLevel.Warning (3) gives MessageLevel.Warning (0) here.
    /// </summary>
    internal static EnumParser.MessageLevel ParseMessageLevel(string value)
    {
        if (value == ResourceStrings.gsqx(644726367))
            return EnumParser.MessageLevel.Warning;
        if (value == ResourceStrings.gsqx(644121383))
            return EnumParser.MessageLevel.Disabled;
        if (value == ResourceStrings.gsqx(644045270))
            return EnumParser.MessageLevel.Error;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Identical keys and order to ParsePresence; only the returned type differs.
    /// </summary>
    internal static EnumParser.RequirementLevel ParseRequirementLevel(string value)
    {
        if (value == ResourceStrings.gsqx(644199951))
            return EnumParser.RequirementLevel.Optional;
        if (value == ResourceStrings.gsqx(644199960))
            return EnumParser.RequirementLevel.Required;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// None uses the shared None key; Base64 and Package have their own.
    /// </summary>
    internal static EnumParser.EncodingType ParseEncodingType(string value)
    {
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.EncodingType.None;
        if (value == ResourceStrings.gsqx(644048392))
            return EnumParser.EncodingType.Base64;
        if (value == ResourceStrings.gsqx(643827601))
            return EnumParser.EncodingType.Package;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Import (0) is tested before Remerge (1).
    /// </summary>
    internal static EnumParser.MergeAction ParseMergeAction(string value)
    {
        if (value == ResourceStrings.gsqx(644199821))
            return EnumParser.MergeAction.Import;
        if (value == ResourceStrings.gsqx(644725360))
            return EnumParser.MergeAction.Remerge;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Client (0) is tested first, then Both and Server.
    /// </summary>
    internal static EnumParser.ScriptLocation ParseScriptLocation(string value)
    {
        if (value == ResourceStrings.gsqx(644725350))
            return EnumParser.ScriptLocation.Client;
        if (value == ResourceStrings.gsqx(644140436))
            return EnumParser.ScriptLocation.Both;
        if (value == ResourceStrings.gsqx(644725403))
            return EnumParser.ScriptLocation.Server;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// None is the fourth test here, through the shared None key, and yields 3 where
    /// ChecksumMethod.None is 0.
    /// </summary>
    internal static EnumParser.ImageFit ParseImageFit(string value)
    {
        if (value == ResourceStrings.gsqx(644725384))
            return EnumParser.ImageFit.Fit;
        if (value == ResourceStrings.gsqx(644725378))
            return EnumParser.ImageFit.Actual;
        if (value == ResourceStrings.gsqx(643886291))
            return EnumParser.ImageFit.Height;
        if (value == ResourceStrings.gsqx(643863702))
            return EnumParser.ImageFit.None;
        if (value == ResourceStrings.gsqx(643885699))
            return EnumParser.ImageFit.Width;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Filler (0) is tested before Author (1).
    /// </summary>
    internal static EnumParser.ContentOrigin ParseContentOrigin(string value)
    {
        if (value == ResourceStrings.gsqx(644725431))
            return EnumParser.ContentOrigin.Filler;
        if (value == ResourceStrings.gsqx(644725412))
            return EnumParser.ContentOrigin.Author;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Portrait (0) is tested before Landscape (1).
    /// </summary>
    internal static EnumParser.PageOrientation ParsePageOrientation(string value)
    {
        if (value == ResourceStrings.gsqx(644147525))
            return EnumParser.PageOrientation.Portrait;
        if (value == ResourceStrings.gsqx(644147572))
            return EnumParser.PageOrientation.Landscape;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Name uses the key shared with ParseIdentifierMode, where the same input gives 0 instead of
    /// 2.
    /// </summary>
    internal static EnumParser.TextSource ParseTextSource(string value)
    {
        if (value == ResourceStrings.gsqx(644228028))
            return EnumParser.TextSource.Custom;
        if (value == ResourceStrings.gsqx(644134352))
            return EnumParser.TextSource.Caption;
        if (value == ResourceStrings.gsqx(643866570))
            return EnumParser.TextSource.Name;
        if (value == ResourceStrings.gsqx(644725465))
            return EnumParser.TextSource.ToolTip;
        throw (new System.ArgumentException(value));
    }

    /// <summary>
    /// Four case-insensitive tests whose keys no other parser uses; a null input throws
    /// NullReferenceException, as in ParseAnchorPosition.
    /// </summary>
    internal static EnumParser.FlowDirection ParseFlowDirection(string value)
    {
        if (value.Equals(ResourceStrings.gsqx(644725455), ignoreCaseComparison)) return EnumParser.FlowDirection.ToRight;
        if (value.Equals(ResourceStrings.gsqx(644725501), ignoreCaseComparison)) return EnumParser.FlowDirection.ToBottom;
        if (value.Equals(ResourceStrings.gsqx(644725484), ignoreCaseComparison)) return EnumParser.FlowDirection.ToLeft;
        if (value.Equals(ResourceStrings.gsqx(644725473), ignoreCaseComparison)) return EnumParser.FlowDirection.ToTop;
        throw (new System.ArgumentException(value));
    }
}
