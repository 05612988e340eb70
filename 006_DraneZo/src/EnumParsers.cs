/*
 * Converts text into the enum values declared inside this class, and turns two of those enums back
 * into text, by comparing against strings that ResourceStrings.dsku returns for numeric keys. Each
 * Parse method is a switch whose arms are tried from top to bottom, and each arm tried calls dsku
 * once until one string matches. Most parsers match with ordinal, case-sensitive ==, but five use
 * the shared IgnoreCaseComparison field. Unmatched input throws ArgumentException in every parser
 * except ParseVisibilityState, which returns Other, and the two Format methods fall back to a
 * fixed string. This class keeps no state between calls beyond that one field.
 */
#nullable enable

using System;

/// <summary>
/// A static holder for the parsers and also for the enums they return, so code outside refers to
/// those types as EnumParsers.PageSide, EnumParsers.ScriptEvent and so on.
/// </summary>
internal static class EnumParsers
{
    /// <summary>
    /// Culture-invariant, case-insensitive comparison used only by ParseAnchorPosition,
    /// ParseResizePolicy, ParseTextAlignment, ParseVerticalAlignment and ParseFlowDirection. For
    /// those five, text that differs from the dsku string only in letter case still matches, while
    /// every other parser needs an exact ordinal match. The field is static and not readonly, so
    /// assigning it anywhere changes all five parsers at once.
    /// </summary>
    private static StringComparison IgnoreCaseComparison = StringComparison.InvariantCultureIgnoreCase;
    /// <summary>
    /// Arms are checked in order and dsku is called once per arm tried, so input that matches the
    /// third key costs three lookups. The thrown ArgumentException carries the rejected input as
    /// its message, which most parsers below also do. Keys 8917101 and 8927529 recur in
    /// ParseLabelPosition, ParseTextAlignment and ParseNavigationDirection, so all of them accept
    /// the same text for their Left and Right members.
    /// </summary>
    internal static PageSide ParsePageSide(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8926243) => PageSide.Even,
        _ when a == ResourceStrings.dsku(8917101) => PageSide.Left,
        _ when a == ResourceStrings.dsku(8927529) => PageSide.Right,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 8939967 selects a None member here and also in ParseCompressionMode, ParsePlacement,
    /// ParseScriptExecution, ParseHighlightStyle, ParseStorageScope, ParsePairingMode,
    /// ParsePrintScope, ParseNameFormat, ParseDataEncoding and ParseScaleMode, so one string means
    /// None across all of them. In the same way, key 8916633 yields Auto here and in
    /// ParsePageScope, ParseScrollPolicy, ParseResizePolicy and ParseRotationMode.
    /// </summary>
    internal static CheckDigitScheme ParseCheckDigitScheme(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8939967) => CheckDigitScheme.None,
        _ when a == ResourceStrings.dsku(8744734) => CheckDigitScheme.Mod10,
        _ when a == ResourceStrings.dsku(8744713) => CheckDigitScheme.Mod10Mod11,
        _ when a == ResourceStrings.dsku(8744957) => CheckDigitScheme.Mod10Alternating,
        _ when a == ResourceStrings.dsku(8916633) => CheckDigitScheme.Auto,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Accepts exactly two strings. It returns this class's CompressionMode2, and its name drops
    /// the 2, as ParseBorderStyle and ParseVerticalAlignment do for BorderStyle2 and
    /// VerticalAlignment2.
    /// </summary>
    internal static CompressionMode2 ParseCompressionMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8939967) => CompressionMode2.None,
        _ when a == ResourceStrings.dsku(8744936) => CompressionMode2.FlateCompress,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// The None arm is last, so it is reached only after four failed lookups. Because each arm is a
    /// plain string test, arm order affects only cost, unless two keys yield the same string, in
    /// which case the earlier arm wins.
    /// </summary>
    internal static Placement ParsePlacement(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9188690) => Placement.Below,
        _ when a == ResourceStrings.dsku(9188686) => Placement.Above,
        _ when a == ResourceStrings.dsku(8744924) => Placement.AboveEmbedded,
        _ when a == ResourceStrings.dsku(8744896) => Placement.BelowEmbedded,
        _ when a == ResourceStrings.dsku(8939967) => Placement.None,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Unlike many parsers here it has no None arm, so every accepted input maps to one of the four
    /// symbology members.
    /// </summary>
    internal static PostalSymbology ParsePostalSymbology(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8744884) => PostalSymbology.UsCarrier,
        _ when a == ResourceStrings.dsku(8744868) => PostalSymbology.InternationalCarrier,
        _ when a == ResourceStrings.dsku(8744833) => PostalSymbology.SecureSymbol,
        _ when a == ResourceStrings.dsku(8744566) => PostalSymbology.StandardSymbol,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Shares the None key with ParseCheckDigitScheme. It matches exactly and throws with the input
    /// as its message when nothing matches.
    /// </summary>
    internal static ScriptExecution ParseScriptExecution(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9191080) => ScriptExecution.Once,
        _ when a == ResourceStrings.dsku(8609990) => ScriptExecution.DataRef,
        _ when a == ResourceStrings.dsku(9414093) => ScriptExecution.Global,
        _ when a == ResourceStrings.dsku(8939967) => ScriptExecution.None,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 9205151 is also the Open key in ParseDocumentAccess, so the same text parses to
    /// ToggleState.Open here and to DocumentAccess.Open there.
    /// </summary>
    internal static ToggleState ParseToggleState(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8744537) => ToggleState.Close,
        _ when a == ResourceStrings.dsku(9205151) => ToggleState.Open,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// The only parser that does not throw. Any string that matches none of the four keys,
    /// including text that differs only in letter case, returns VisibilityState.Other. A caller
    /// that must reject unknown text has to test for Other itself.
    /// </summary>
    internal static VisibilityState ParseVisibilityState(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9068308) => VisibilityState.Visible,
        _ when a == ResourceStrings.dsku(8970430) => VisibilityState.Hidden,
        _ when a == ResourceStrings.dsku(8744533) => VisibilityState.Inactive,
        _ when a == ResourceStrings.dsku(8422477) => VisibilityState.Invisible,
        _ => VisibilityState.Other
    };
    /// <summary>
    /// Keys 8743347 and 8744518 are reused by ParsePrintScope for its ContentArea and PageArea
    /// members.
    /// </summary>
    internal static PageScope ParsePageScope(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8916633) => PageScope.Auto,
        _ when a == ResourceStrings.dsku(8743347) => PageScope.ContentArea,
        _ when a == ResourceStrings.dsku(8744518) => PageScope.PageArea,
        _ when a == ResourceStrings.dsku(8744503) => PageScope.PageEven,
        _ when a == ResourceStrings.dsku(8744480) => PageScope.PageOdd,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Four exact-match arms. Because the None arm is second, None gets the value 1 in
    /// HighlightStyle, not 0.
    /// </summary>
    internal static HighlightStyle ParseHighlightStyle(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8742986) => HighlightStyle.Inverted,
        _ when a == ResourceStrings.dsku(8939967) => HighlightStyle.None,
        _ when a == ResourceStrings.dsku(8965118) => HighlightStyle.Outline,
        _ when a == ResourceStrings.dsku(8744466) => HighlightStyle.Push,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Keys 9175044, 9153851 and 8744463 are also used by ParseValidationAlert, which accepts the
    /// same three strings but not the Ignore key 8953294. The two enums order their members
    /// differently, so the same text gives different numbers: Warning is 3 here and 0 in
    /// ValidationAlert.
    /// </summary>
    internal static ErrorPolicy ParseErrorPolicy(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9175044) => ErrorPolicy.Disabled,
        _ when a == ResourceStrings.dsku(9153851) => ErrorPolicy.Error,
        _ when a == ResourceStrings.dsku(8953294) => ErrorPolicy.Ignore,
        _ when a == ResourceStrings.dsku(8744463) => ErrorPolicy.Warning,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Keys 8927550 (Bottom) and 8941340 (Top) come back in ParseVerticalAlignment, where they
    /// match case-insensitively instead of exactly.
    /// </summary>
    internal static LabelPosition ParseLabelPosition(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8917101) => LabelPosition.Left,
        _ when a == ResourceStrings.dsku(8927550) => LabelPosition.Bottom,
        _ when a == ResourceStrings.dsku(8941481) => LabelPosition.Inline,
        _ when a == ResourceStrings.dsku(8927529) => LabelPosition.Right,
        _ when a == ResourceStrings.dsku(8941340) => LabelPosition.Top,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Uses the same two keys as ParseRequirementLevel. The two enums are separate types with the
    /// same layout (Optional 0, Required 1), so moving a value between them needs a cast or a
    /// mapping.
    /// </summary>
    internal static RequirementFlag ParseRequirementFlag(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9262038) => RequirementFlag.Optional,
        _ when a == ResourceStrings.dsku(9262053) => RequirementFlag.Required,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Works in the other direction, from enum to text. Any value outside the seven named members,
    /// for example (MarkerStyle)99, falls back to the same text as Default instead of throwing. The
    /// keys here differ from the ones ParseMarkerStyle compares against, so nothing in this class
    /// ties this method's output to what ParseMarkerStyle accepts.
    /// </summary>
    internal static string FormatMarkerStyle(MarkerStyle a) => a switch
    {
        MarkerStyle.Default => ResourceStrings.dsku(8923127),
        MarkerStyle.Check => ResourceStrings.dsku(8435416),
        MarkerStyle.Circle => ResourceStrings.dsku(8423282),
        MarkerStyle.Cross => ResourceStrings.dsku(8435412),
        MarkerStyle.Diamond => ResourceStrings.dsku(8428104),
        MarkerStyle.Square => ResourceStrings.dsku(9392921),
        MarkerStyle.Star => ResourceStrings.dsku(8435392),
        _ => ResourceStrings.dsku(8923127),
    };
    /// <summary>
    /// Square and the fallback arm share key 9392921, which FormatMarkerStyle also uses for
    /// MarkerStyle.Square. So an out-of-range value such as (ShapeKind)5 formats exactly like
    /// Square.
    /// </summary>
    internal static string FormatShapeKind(ShapeKind a) => a switch
    {
        ShapeKind.Square => ResourceStrings.dsku(9392921),
        ShapeKind.Round => ResourceStrings.dsku(9298814),
        _ => ResourceStrings.dsku(9392921),
    };
    /// <summary>
    /// Key 9187677 selects Square here and in ParseShapeKind, ParseEndShape and ParseLineCap. Key
    /// 9187681 selects Round in the last three.
    /// </summary>
    internal static MarkerStyle ParseMarkerStyle(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8934780) => MarkerStyle.Default,
        _ when a == ResourceStrings.dsku(9227052) => MarkerStyle.Check,
        _ when a == ResourceStrings.dsku(9055172) => MarkerStyle.Circle,
        _ when a == ResourceStrings.dsku(9226058) => MarkerStyle.Cross,
        _ when a == ResourceStrings.dsku(9050696) => MarkerStyle.Diamond,
        _ when a == ResourceStrings.dsku(9187677) => MarkerStyle.Square,
        _ when a == ResourceStrings.dsku(8744697) => MarkerStyle.Star,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Parses with keys 9187677 and 9187681, while FormatShapeKind emits keys 9392921 and 9298814,
    /// so parsing and formatting read separate tables.
    /// </summary>
    internal static ShapeKind ParseShapeKind(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9187677) => ShapeKind.Square,
        _ when a == ResourceStrings.dsku(9187681) => ShapeKind.Round,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 9410189 for Exit is the same key ParseScriptEvent maps to ScriptEvent.Exit.
    /// </summary>
    internal static ElementAction ParseElementAction(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9153570) => ElementAction.Select,
        _ when a == ResourceStrings.dsku(9410189) => ElementAction.Exit,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Four exact-match arms in the same order as the CommitMode members, so UserControl is 0 and
    /// OnEntry is 3.
    /// </summary>
    internal static CommitMode ParseCommitMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8744694) => CommitMode.UserControl,
        _ when a == ResourceStrings.dsku(8962723) => CommitMode.Always,
        _ when a == ResourceStrings.dsku(8744676) => CommitMode.MultiSelect,
        _ when a == ResourceStrings.dsku(8744650) => CommitMode.OnEntry,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Three exact-match arms. Text for any other exchange direction throws with the input as its
    /// message.
    /// </summary>
    internal static DataExchangeMode ParseDataExchangeMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8744644) => DataExchangeMode.ExportAndImport,
        _ when a == ResourceStrings.dsku(8744622) => DataExchangeMode.ExportOnly,
        _ when a == ResourceStrings.dsku(8744605) => DataExchangeMode.ImportOnly,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Same two keys and same member order as ParseShapeKind, so Square is 0 and Round is 1 in both
    /// enums.
    /// </summary>
    internal static EndShape ParseEndShape(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9187677) => EndShape.Square,
        _ when a == ResourceStrings.dsku(9187681) => EndShape.Round,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Nine arms, so unmatched input makes nine dsku calls before the exception is thrown.
    /// </summary>
    internal static BorderStyle2 ParseBorderStyle(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8916734) => BorderStyle2.Solid,
        _ when a == ResourceStrings.dsku(8744588) => BorderStyle2.DashDot,
        _ when a == ResourceStrings.dsku(8744296) => BorderStyle2.DashDotDot,
        _ when a == ResourceStrings.dsku(8916483) => BorderStyle2.Dashed,
        _ when a == ResourceStrings.dsku(8916496) => BorderStyle2.Dotted,
        _ when a == ResourceStrings.dsku(9183159) => BorderStyle2.Embossed,
        _ when a == ResourceStrings.dsku(8744287) => BorderStyle2.Etched,
        _ when a == ResourceStrings.dsku(8744318) => BorderStyle2.Lowered,
        _ when a == ResourceStrings.dsku(8744266) => BorderStyle2.Raised,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Uses the same three keys as ParseResizePolicy but compares them exactly with ==, while
    /// ParseResizePolicy ignores case. Differently cased text that is accepted there throws here.
    /// </summary>
    internal static ScrollPolicy ParseScrollPolicy(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8916633) => ScrollPolicy.Auto,
        _ when a == ResourceStrings.dsku(8962670) => ScrollPolicy.Off,
        _ when a == ResourceStrings.dsku(8962660) => ScrollPolicy.On,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Host is declared before None, so StorageScope.None is 1 and default(StorageScope) is Host.
    /// </summary>
    internal static StorageScope ParseStorageScope(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9204335) => StorageScope.Host,
        _ when a == ResourceStrings.dsku(8939967) => StorageScope.None,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Matches with a.Equals and IgnoreCaseComparison, which calls a method on a. A null argument
    /// therefore throws NullReferenceException at the first arm instead of ArgumentException. The
    /// arms follow the enum's declaration order, so TopLeft is 0 and TopRight is 8.
    /// </summary>
    internal static AnchorPosition ParseAnchorPosition(string a) => a switch
    {
        _ when a.Equals(ResourceStrings.dsku(9260388), IgnoreCaseComparison) => AnchorPosition.TopLeft,
        _ when a.Equals(ResourceStrings.dsku(8744261), IgnoreCaseComparison) => AnchorPosition.BottomCenter,
        _ when a.Equals(ResourceStrings.dsku(9260359), IgnoreCaseComparison) => AnchorPosition.BottomLeft,
        _ when a.Equals(ResourceStrings.dsku(9260342), IgnoreCaseComparison) => AnchorPosition.BottomRight,
        _ when a.Equals(ResourceStrings.dsku(8744234), IgnoreCaseComparison) => AnchorPosition.MiddleCenter,
        _ when a.Equals(ResourceStrings.dsku(8744223), IgnoreCaseComparison) => AnchorPosition.MiddleLeft,
        _ when a.Equals(ResourceStrings.dsku(8744206), IgnoreCaseComparison) => AnchorPosition.MiddleRight,
        _ when a.Equals(ResourceStrings.dsku(8744444), IgnoreCaseComparison) => AnchorPosition.TopCenter,
        _ when a.Equals(ResourceStrings.dsku(9260374), IgnoreCaseComparison) => AnchorPosition.TopRight,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Accepts Butt as well as the Square and Round keys it shares with ParseShapeKind and
    /// ParseEndShape. Butt sits between them in the enum, which makes Round 2 here, not 1.
    /// </summary>
    internal static LineCap ParseLineCap(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9187677) => LineCap.Square,
        _ when a == ResourceStrings.dsku(9187887) => LineCap.Butt,
        _ when a == ResourceStrings.dsku(9187681) => LineCap.Round,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// The longest table, with 27 arms that match the 27 ScriptEvent members. Input matching
    /// ValidationState, the last arm, triggers 27 dsku calls, and unmatched input costs the same
    /// before throwing. The arms follow the enum order, so each member's value is its arm position
    /// minus one: Click is 0 and ValidationState is 26.
    /// </summary>
    internal static ScriptEvent ParseScriptEvent(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9199316) => ScriptEvent.Click,
        _ when a == ResourceStrings.dsku(9199321) => ScriptEvent.Change,
        _ when a == ResourceStrings.dsku(8744404) => ScriptEvent.DocClose,
        _ when a == ResourceStrings.dsku(8744389) => ScriptEvent.DocReady,
        _ when a == ResourceStrings.dsku(8744428) => ScriptEvent.Enter,
        _ when a == ResourceStrings.dsku(9410189) => ScriptEvent.Exit,
        _ when a == ResourceStrings.dsku(9185931) => ScriptEvent.Full,
        _ when a == ResourceStrings.dsku(8744050) => ScriptEvent.IndexChange,
        _ when a == ResourceStrings.dsku(9254159) => ScriptEvent.Initialize,
        _ when a == ResourceStrings.dsku(8743963) => ScriptEvent.MouseDown,
        _ when a == ResourceStrings.dsku(8744022) => ScriptEvent.MouseEnter,
        _ when a == ResourceStrings.dsku(8743947) => ScriptEvent.MouseExit,
        _ when a == ResourceStrings.dsku(8744155) => ScriptEvent.MouseUp,
        _ when a == ResourceStrings.dsku(8744032) => ScriptEvent.PostExecute,
        _ when a == ResourceStrings.dsku(8744374) => ScriptEvent.PostOpen,
        _ when a == ResourceStrings.dsku(8744187) => ScriptEvent.PostPrint,
        _ when a == ResourceStrings.dsku(8744359) => ScriptEvent.PostSave,
        _ when a == ResourceStrings.dsku(8744336) => ScriptEvent.PostSign,
        _ when a == ResourceStrings.dsku(8744005) => ScriptEvent.PostSubmit,
        _ when a == ResourceStrings.dsku(8743988) => ScriptEvent.PreExecute,
        _ when a == ResourceStrings.dsku(8744149) => ScriptEvent.PreOpen,
        _ when a == ResourceStrings.dsku(8744321) => ScriptEvent.PrePrint,
        _ when a == ResourceStrings.dsku(8744135) => ScriptEvent.PreSave,
        _ when a == ResourceStrings.dsku(8744113) => ScriptEvent.PreSign,
        _ when a == ResourceStrings.dsku(8744171) => ScriptEvent.PreSubmit,
        _ when a == ResourceStrings.dsku(8744408) => ScriptEvent.Ready,
        _ when a == ResourceStrings.dsku(8744099) => ScriptEvent.ValidationState,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Two exact-match arms. RefOnly is 0 and RefAndDescendents is 1.
    /// </summary>
    internal static ReferenceScope ParseReferenceScope(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8744085) => ReferenceScope.RefOnly,
        _ when a == ResourceStrings.dsku(8744071) => ReferenceScope.RefAndDescendents,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Open shares key 9205151 with ToggleState.Open. The other three keys appear only in this
    /// parser.
    /// </summary>
    internal static DocumentAccess ParseDocumentAccess(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9205151) => DocumentAccess.Open,
        _ when a == ResourceStrings.dsku(8745839) => DocumentAccess.NonInteractive,
        _ when a == ResourceStrings.dsku(8745810) => DocumentAccess.Protected,
        _ when a == ResourceStrings.dsku(9176428) => DocumentAccess.ReadOnly,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// The member name Tb is kept as it stands. The six arms follow the enum order, so Position is
    /// 0 and Tb is 5.
    /// </summary>
    internal static LayoutMode ParseLayoutMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8918802) => LayoutMode.Position,
        _ when a == ResourceStrings.dsku(9068202) => LayoutMode.LeftToRightTopToBottom,
        _ when a == ResourceStrings.dsku(9190871) => LayoutMode.RightToLeftTopToBottom,
        _ when a == ResourceStrings.dsku(8945957) => LayoutMode.Row,
        _ when a == ResourceStrings.dsku(8972219) => LayoutMode.Table,
        _ when a == ResourceStrings.dsku(9190851) => LayoutMode.Tb,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// None is declared first here, so PairingMode.None is 0 and is also default(PairingMode).
    /// </summary>
    internal static PairingMode ParsePairingMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8939967) => PairingMode.None,
        _ when a == ResourceStrings.dsku(8745794) => PairingMode.Pair,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 9166611 for All is the same key ParseInclusionMode maps to InclusionMode.All.
    /// </summary>
    internal static WrapMode ParseWrapMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9166611) => WrapMode.All,
        _ when a == ResourceStrings.dsku(8610335) => WrapMode.Word,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 8963548 yields Normal both here and in ParseFontWeight, and Normal is 0 in both
    /// FontSlant and FontWeight.
    /// </summary>
    internal static FontSlant ParseFontSlant(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8963548) => FontSlant.Normal,
        _ when a == ResourceStrings.dsku(8941142) => FontSlant.Italic,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Accepts only the Normal text shared with ParseFontSlant and one Bold key. Every other weight
    /// text throws.
    /// </summary>
    internal static FontWeight ParseFontWeight(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8963548) => FontWeight.Normal,
        _ when a == ResourceStrings.dsku(8941168) => FontWeight.Bold,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Link is 0 and Embed is 1. The input must match exactly.
    /// </summary>
    internal static EmbedMode ParseEmbedMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8970460) => EmbedMode.Link,
        _ when a == ResourceStrings.dsku(9191705) => EmbedMode.Embed,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Accepts the ContentArea and PageArea keys from ParsePageScope plus None, but not the Auto or
    /// even/odd page keys that ParsePageScope also accepts.
    /// </summary>
    internal static PrintScope ParsePrintScope(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8939967) => PrintScope.None,
        _ when a == ResourceStrings.dsku(8743347) => PrintScope.ContentArea,
        _ when a == ResourceStrings.dsku(8744518) => PrintScope.PageArea,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// The All arm sits between Include and Exclude, matching the enum, so InclusionMode.All is 1.
    /// </summary>
    internal static InclusionMode ParseInclusionMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745791) => InclusionMode.Include,
        _ when a == ResourceStrings.dsku(9166611) => InclusionMode.All,
        _ when a == ResourceStrings.dsku(8745769) => InclusionMode.Exclude,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// One of two parsers, with ParseTextAlignment, whose exception message comes from
    /// dsku(8928132) instead of the input, so the rejected text does not appear in the exception.
    /// It also ignores case, and a null argument throws NullReferenceException from the first
    /// Equals call.
    /// </summary>
    internal static ResizePolicy ParseResizePolicy(string a) => a switch
    {
        _ when a.Equals(ResourceStrings.dsku(8916633), IgnoreCaseComparison) => ResizePolicy.Auto,
        _ when a.Equals(ResourceStrings.dsku(8962670), IgnoreCaseComparison) => ResizePolicy.Off,
        _ when a.Equals(ResourceStrings.dsku(8962660), IgnoreCaseComparison) => ResizePolicy.On,
        _ => throw new ArgumentException(ResourceStrings.dsku(8928132))
    };
    /// <summary>
    /// Key 8954858 maps to Any here and in ParsePageFilter and ParsePageRange, and Any is 0 in all
    /// three enums.
    /// </summary>
    internal static EmptyFieldRule ParseEmptyFieldRule(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8954858) => EmptyFieldRule.Any,
        _ when a == ResourceStrings.dsku(9107924) => EmptyFieldRule.Blank,
        _ when a == ResourceStrings.dsku(8745755) => EmptyFieldRule.NotBlank,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 8926243 for Even is the same key ParsePageSide maps to PageSide.Even.
    /// </summary>
    internal static PageFilter ParsePageFilter(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8954858) => PageFilter.Any,
        _ when a == ResourceStrings.dsku(8926243) => PageFilter.Even,
        _ when a == ResourceStrings.dsku(8926261) => PageFilter.Odd,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 8920654 for First is shared with NavigationDirection.First. Key 8954858 for Any is
    /// shared with the two parsers above.
    /// </summary>
    internal static PageRange ParsePageRange(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8954858) => PageRange.Any,
        _ when a == ResourceStrings.dsku(8920654) => PageRange.First,
        _ when a == ResourceStrings.dsku(8952646) => PageRange.Last,
        _ when a == ResourceStrings.dsku(9262952) => PageRange.Only,
        _ when a == ResourceStrings.dsku(8920634) => PageRange.Rest,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Three exact-match arms in enum order: OrderedOccurrence 0, DuplexPaginated 1,
    /// SimplexPaginated 2.
    /// </summary>
    internal static PaginationMode ParsePaginationMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745748) => PaginationMode.OrderedOccurrence,
        _ when a == ResourceStrings.dsku(8745980) => PaginationMode.DuplexPaginated,
        _ when a == ResourceStrings.dsku(8745958) => PaginationMode.SimplexPaginated,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Never returns TextAlignment.Default, because that member (value 6) has no arm. Matching
    /// ignores case, and a failure throws with the fixed dsku(8928132) message it shares with
    /// ParseResizePolicy.
    /// </summary>
    internal static TextAlignment ParseTextAlignment(string a) => a switch
    {
        _ when a.Equals(ResourceStrings.dsku(8917101), IgnoreCaseComparison) => TextAlignment.Left,
        _ when a.Equals(ResourceStrings.dsku(8928964), IgnoreCaseComparison) => TextAlignment.Center,
        _ when a.Equals(ResourceStrings.dsku(8942324), IgnoreCaseComparison) => TextAlignment.Justify,
        _ when a.Equals(ResourceStrings.dsku(8436182), IgnoreCaseComparison) => TextAlignment.JustifyAll,
        _ when a.Equals(ResourceStrings.dsku(8436165), IgnoreCaseComparison) => TextAlignment.Radix,
        _ when a.Equals(ResourceStrings.dsku(8927529), IgnoreCaseComparison) => TextAlignment.Right,
        _ => throw new ArgumentException(ResourceStrings.dsku(8928132))
    };
    /// <summary>
    /// Ignores case like ParseTextAlignment but throws with the input as its message.
    /// VerticalAlignment2.Default has no arm and is never produced here.
    /// </summary>
    internal static VerticalAlignment2 ParseVerticalAlignment(string a) => a switch
    {
        _ when a.Equals(ResourceStrings.dsku(8941340), IgnoreCaseComparison) => VerticalAlignment2.Top,
        _ when a.Equals(ResourceStrings.dsku(8927550), IgnoreCaseComparison) => VerticalAlignment2.Bottom,
        _ when a.Equals(ResourceStrings.dsku(8951350), IgnoreCaseComparison) => VerticalAlignment2.Middle,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Six exact-match arms. Vertical and Horizontal come last, as 4 and 5.
    /// </summary>
    internal static FillPattern ParseFillPattern(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745935) => FillPattern.CrossHatch,
        _ when a == ResourceStrings.dsku(8745918) => FillPattern.CrossDiagonal,
        _ when a == ResourceStrings.dsku(8745890) => FillPattern.DiagonalLeft,
        _ when a == ResourceStrings.dsku(8745879) => FillPattern.DiagonalRight,
        _ when a == ResourceStrings.dsku(8971895) => FillPattern.Vertical,
        _ when a == ResourceStrings.dsku(8971872) => FillPattern.Horizontal,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Two exact-match arms. ToEdge is 0 and ToCenter is 1.
    /// </summary>
    internal static PositionTarget ParsePositionTarget(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745595) => PositionTarget.ToEdge,
        _ when a == ResourceStrings.dsku(8745590) => PositionTarget.ToCenter,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Clear uses key 8927809. The Sign and Verify keys appear only in this parser.
    /// </summary>
    internal static SignatureAction ParseSignatureAction(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745575) => SignatureAction.Sign,
        _ when a == ResourceStrings.dsku(8927809) => SignatureAction.Clear,
        _ when a == ResourceStrings.dsku(8745564) => SignatureAction.Verify,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Manual is declared first, so RotationMode.Auto is 1 here, while Auto is 0 in ScrollPolicy,
    /// ResizePolicy and PageScope.
    /// </summary>
    internal static RotationMode ParseRotationMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9225004) => RotationMode.Manual,
        _ when a == ResourceStrings.dsku(8916633) => RotationMode.Auto,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Key 8938136 for Name also selects DescriptionSource.Name in ParseDescriptionSource.
    /// </summary>
    internal static NameFormat ParseNameFormat(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8938136) => NameFormat.Name,
        _ when a == ResourceStrings.dsku(8939967) => NameFormat.None,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Three exact-match arms. Choice sits between Ordered and Unordered as value 1.
    /// </summary>
    internal static ListKind ParseListKind(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745551) => ListKind.Ordered,
        _ when a == ResourceStrings.dsku(8745529) => ListKind.Choice,
        _ when a == ResourceStrings.dsku(8745524) => ListKind.Unordered,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Six arms in the same order as the SubmitFormat enum, so each arm's position matches its
    /// numeric value, from Xdp 0 to Xml 5.
    /// </summary>
    internal static SubmitFormat ParseSubmitFormat(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8549165) => SubmitFormat.Xdp,
        _ when a == ResourceStrings.dsku(8745508) => SubmitFormat.Formdata,
        _ when a == ResourceStrings.dsku(8939493) => SubmitFormat.Pdf,
        _ when a == ResourceStrings.dsku(8745493) => SubmitFormat.Urlencoded,
        _ when a == ResourceStrings.dsku(8745476) => SubmitFormat.Xfd,
        _ when a == ResourceStrings.dsku(8922903) => SubmitFormat.Xml,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Reuses the Left and Right keys from ParsePageSide and the First key from ParsePageRange.
    /// Only Next, Back, Down and Up have keys of their own.
    /// </summary>
    internal static NavigationDirection ParseNavigationDirection(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8970471) => NavigationDirection.Next,
        _ when a == ResourceStrings.dsku(9224607) => NavigationDirection.Back,
        _ when a == ResourceStrings.dsku(8745714) => NavigationDirection.Down,
        _ when a == ResourceStrings.dsku(8920654) => NavigationDirection.First,
        _ when a == ResourceStrings.dsku(8917101) => NavigationDirection.Left,
        _ when a == ResourceStrings.dsku(8927529) => NavigationDirection.Right,
        _ when a == ResourceStrings.dsku(8745711) => NavigationDirection.Up,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// The same three keys as ParseErrorPolicy, but without Ignore and in a different order, so the
    /// numbers differ between the two enums.
    /// </summary>
    internal static ValidationAlert ParseValidationAlert(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8744463) => ValidationAlert.Warning,
        _ when a == ResourceStrings.dsku(9175044) => ValidationAlert.Disabled,
        _ when a == ResourceStrings.dsku(9153851) => ValidationAlert.Error,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Mirrors ParseRequirementFlag key for key but returns RequirementLevel.
    /// </summary>
    internal static RequirementLevel ParseRequirementLevel(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9262038) => RequirementLevel.Optional,
        _ when a == ResourceStrings.dsku(9262053) => RequirementLevel.Required,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// None is 0, Base64 is 1 and Package is 2. Matching is exact.
    /// </summary>
    internal static DataEncoding ParseDataEncoding(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8939967) => DataEncoding.None,
        _ when a == ResourceStrings.dsku(9149937) => DataEncoding.Base64,
        _ when a == ResourceStrings.dsku(8977049) => DataEncoding.Package,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Two exact-match arms. Import is 0 and Remerge is 1.
    /// </summary>
    internal static ReconcileMode ParseReconcileMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9262926) => ReconcileMode.Import,
        _ when a == ResourceStrings.dsku(8745702) => ReconcileMode.Remerge,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Both sits between Client and Server, as in the enum, so ExecutionSide.Both is 1.
    /// </summary>
    internal static ExecutionSide ParseExecutionSide(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745680) => ExecutionSide.Client,
        _ when a == ResourceStrings.dsku(9190131) => ExecutionSide.Both,
        _ when a == ResourceStrings.dsku(8745667) => ExecutionSide.Server,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Five arms in enum order with None fourth, so ScaleMode.None is 3, not 0.
    /// </summary>
    internal static ScaleMode ParseScaleMode(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745662) => ScaleMode.Fit,
        _ when a == ResourceStrings.dsku(8745652) => ScaleMode.Actual,
        _ when a == ResourceStrings.dsku(8917106) => ScaleMode.Height,
        _ when a == ResourceStrings.dsku(8939967) => ScaleMode.None,
        _ when a == ResourceStrings.dsku(8918946) => ScaleMode.Width,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Two exact-match arms. Filler is 0 and Author is 1.
    /// </summary>
    internal static FieldRole ParseFieldRole(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(8745639) => FieldRole.Filler,
        _ when a == ResourceStrings.dsku(8689923) => FieldRole.Author,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Portrait is 0 and Landscape is 1, and any other text throws.
    /// </summary>
    internal static PageOrientation ParsePageOrientation(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9182803) => PageOrientation.Portrait,
        _ when a == ResourceStrings.dsku(9182796) => PageOrientation.Landscape,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Name shares key 8938136 with NameFormat.Name. Custom, Caption and ToolTip have keys of their
    /// own here.
    /// </summary>
    internal static DescriptionSource ParseDescriptionSource(string a) => a switch
    {
        _ when a == ResourceStrings.dsku(9364944) => DescriptionSource.Custom,
        _ when a == ResourceStrings.dsku(9196181) => DescriptionSource.Caption,
        _ when a == ResourceStrings.dsku(8938136) => DescriptionSource.Name,
        _ when a == ResourceStrings.dsku(8745618) => DescriptionSource.ToolTip,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// The last of the five case-insensitive parsers. As with the others, a null argument throws
    /// NullReferenceException from the first Equals call rather than ArgumentException.
    /// </summary>
    internal static FlowDirection ParseFlowDirection(string a) => a switch
    {
        _ when a.Equals(ResourceStrings.dsku(8745612), IgnoreCaseComparison) => FlowDirection.ToRight,
        _ when a.Equals(ResourceStrings.dsku(8745342), IgnoreCaseComparison) => FlowDirection.ToBottom,
        _ when a.Equals(ResourceStrings.dsku(8745327), IgnoreCaseComparison) => FlowDirection.ToLeft,
        _ when a.Equals(ResourceStrings.dsku(8745306), IgnoreCaseComparison) => FlowDirection.ToTop,
        _ => throw new ArgumentException(a)
    };
    /// <summary>
    /// Members take the implicit values 0 to 3 in declaration order, so ToTop is 3. Inserting or
    /// reordering members shifts these numbers, which matters to any code that stores or casts
    /// them; the same holds for every enum below.
    /// </summary>
    internal enum FlowDirection
    {
        ToRight,
        ToBottom,
        ToLeft,
        ToTop,
    }
    /// <summary>
    /// Produced only by ParseExecutionSide in this class.
    /// </summary>
    internal enum ExecutionSide
    {
        Client,
        Both,
        Server,
    }
    /// <summary>
    /// PaginationMode values come only from ParsePaginationMode. None of its members is a
    /// default-like choice.
    /// </summary>
    internal enum PaginationMode
    {
        OrderedOccurrence,
        DuplexPaginated,
        SimplexPaginated,
    }
    internal enum CommitMode
    {
        UserControl,
        Always,
        MultiSelect,
        OnEntry,
    }
    /// <summary>
    /// Close is 0, so default(ToggleState) is Close.
    /// </summary>
    internal enum ToggleState
    {
        Close,
        Open,
    }
    internal enum SignatureAction
    {
        Sign,
        Clear,
        Verify,
    }
    /// <summary>
    /// Default is 0, so an uninitialised MarkerStyle formats the same way as the fallback arm of
    /// FormatMarkerStyle.
    /// </summary>
    internal enum MarkerStyle
    {
        Default,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star,
    }
    internal enum FontSlant
    {
        Normal,
        Italic,
    }
    internal enum DataEncoding
    {
        None,
        Base64,
        Package,
    }
    internal enum DescriptionSource
    {
        Custom,
        Caption,
        Name,
        ToolTip,
    }
    internal enum DocumentAccess
    {
        Open,
        NonInteractive,
        Protected,
        ReadOnly,
    }
    internal enum PageFilter
    {
        Any,
        Even,
        Odd,
    }
    internal enum ListKind
    {
        Ordered,
        Choice,
        Unordered,
    }
    /// <summary>
    /// Position is 0. LeftToRightTopToBottom and RightToLeftTopToBottom are 1 and 2.
    /// </summary>
    internal enum LayoutMode
    {
        Position,
        LeftToRightTopToBottom,
        RightToLeftTopToBottom,
        Row,
        Table,
        Tb,
    }
    internal enum InclusionMode
    {
        Include,
        All,
        Exclude,
    }
    internal enum ElementAction
    {
        Select,
        Exit,
    }
    internal enum PageScope
    {
        Auto,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd,
    }
    internal enum Placement
    {
        Below,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None,
    }
    internal enum ScriptExecution
    {
        Once,
        DataRef,
        Global,
        None,
    }
    internal enum SubmitFormat
    {
        Xdp,
        Formdata,
        Pdf,
        Urlencoded,
        Xfd,
        Xml,
    }
    internal enum ScrollPolicy
    {
        Auto,
        Off,
        On,
    }
    internal enum ScaleMode
    {
        Fit,
        Actual,
        Height,
        None,
        Width,
    }
    /// <summary>
    /// None is 0 here, while it is 1 in StorageScope, NameFormat and HighlightStyle, 3 in ScaleMode
    /// and ScriptExecution, and 4 in Placement. So default(T) is not None for every enum in this
    /// class.
    /// </summary>
    internal enum PairingMode
    {
        None,
        Pair,
    }
    internal enum StorageScope
    {
        Host,
        None,
    }
    internal enum NavigationDirection
    {
        Next,
        Back,
        Down,
        First,
        Left,
        Right,
        Up,
    }
    internal enum RotationMode
    {
        Manual,
        Auto,
    }
    internal enum EndShape
    {
        Square,
        Round,
    }
    internal enum LabelPosition
    {
        Left,
        Bottom,
        Inline,
        Right,
        Top,
    }
    internal enum EmptyFieldRule
    {
        Any,
        Blank,
        NotBlank,
    }
    internal enum HighlightStyle
    {
        Inverted,
        None,
        Outline,
        Push,
    }
    /// <summary>
    /// Numbered 0 for None and 1 for FlateCompress. Its only source is ParseCompressionMode.
    /// </summary>
    internal enum CompressionMode2
    {
        None,
        FlateCompress,
    }
    internal enum EmbedMode
    {
        Link,
        Embed,
    }
    internal enum PositionTarget
    {
        ToEdge,
        ToCenter,
    }
    internal enum BorderStyle2
    {
        Solid,
        DashDot,
        DashDotDot,
        Dashed,
        Dotted,
        Embossed,
        Etched,
        Lowered,
        Raised,
    }
    /// <summary>
    /// Other is the fallback that ParseVisibilityState returns for unmatched text, and no key maps
    /// to it directly.
    /// </summary>
    internal enum VisibilityState
    {
        Visible,
        Hidden,
        Inactive,
        Invisible,
        Other,
    }
    internal enum NameFormat
    {
        Name,
        None,
    }
    internal enum PageOrientation
    {
        Portrait,
        Landscape,
    }
    internal enum PostalSymbology
    {
        UsCarrier,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol,
    }
    internal enum FontWeight
    {
        Normal,
        Bold,
    }
    internal enum WrapMode
    {
        All,
        Word,
    }
    /// <summary>
    /// Default (6) is never produced by ParseTextAlignment, so it can only come from code that
    /// assigns it directly.
    /// </summary>
    internal enum TextAlignment
    {
        Left,
        Center,
        Justify,
        JustifyAll,
        Radix,
        Right,
        Default,
    }
    /// <summary>
    /// Has the same layout as RequirementLevel, but the two are distinct types.
    /// </summary>
    internal enum RequirementFlag
    {
        Optional,
        Required,
    }
    internal enum RequirementLevel
    {
        Optional,
        Required,
    }
    internal enum DataExchangeMode
    {
        ExportAndImport,
        ExportOnly,
        ImportOnly,
    }
    internal enum PageRange
    {
        Any,
        First,
        Last,
        Only,
        Rest,
    }
    internal enum ReferenceScope
    {
        RefOnly,
        RefAndDescendents,
    }
    internal enum ResizePolicy
    {
        Auto,
        Off,
        On,
    }
    /// <summary>
    /// Default (3) is never produced by ParseVerticalAlignment.
    /// </summary>
    internal enum VerticalAlignment2
    {
        Top,
        Bottom,
        Middle,
        Default,
    }
    internal enum FieldRole
    {
        Filler,
        Author,
    }
    /// <summary>
    /// Warning is 3 here but 0 in ValidationAlert, even though both parsers accept the same text
    /// for it.
    /// </summary>
    internal enum ErrorPolicy
    {
        Disabled,
        Error,
        Ignore,
        Warning,
    }
    internal enum AnchorPosition
    {
        TopLeft,
        BottomCenter,
        BottomLeft,
        BottomRight,
        MiddleCenter,
        MiddleLeft,
        MiddleRight,
        TopCenter,
        TopRight,
    }
    internal enum ShapeKind
    {
        Square,
        Round,
    }
    /// <summary>
    /// The 27 members line up one to one with the arms of ParseScriptEvent.
    /// </summary>
    internal enum ScriptEvent
    {
        Click,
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
        ValidationState,
    }
    internal enum LineCap
    {
        Square,
        Butt,
        Round,
    }
    internal enum PrintScope
    {
        None,
        ContentArea,
        PageArea,
    }
    internal enum PageSide
    {
        Even,
        Left,
        Right,
    }
    internal enum ValidationAlert
    {
        Warning,
        Disabled,
        Error,
    }
    /// <summary>
    /// None is 0 and Auto is 4, so default(CheckDigitScheme) is None.
    /// </summary>
    internal enum CheckDigitScheme
    {
        None,
        Mod10,
        Mod10Mod11,
        Mod10Alternating,
        Auto,
    }
    internal enum FillPattern
    {
        CrossHatch,
        CrossDiagonal,
        DiagonalLeft,
        DiagonalRight,
        Vertical,
        Horizontal,
    }
    /// <summary>
    /// Produced only by ParseReconcileMode. Import is 0 and Remerge is 1.
    /// </summary>
    internal enum ReconcileMode
    {
        Import,
        Remerge,
    }
}
