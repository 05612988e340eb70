/*
 * Converts strings into members of the enums nested in this class and, for MarkSymbol and
 * LineEnding2, back into strings. Each Parse method compares its input against a fixed series of
 * strings fetched from StringTable2.ezih by numeric key. It returns the member paired with the
 * first match and otherwise throws ArgumentException, except ParseFieldVisibility, which falls
 * back to Other. Most methods compare with the string == operator, which is ordinal and
 * case-sensitive. ParseAnchorPosition, ParseSwitchMode, ParseTextAlignment, ParseVerticalAlignment
 * and ParseMoveDirection use the shared comparison field instead. Many keys are reused across
 * methods, so one input string can be accepted by several parsers.
 */
using System;
/// <summary>
/// Holds only static members; because the enums are nested, code outside refers to them through the
/// class, as EnumParser.PageSide and so on.
/// </summary>
internal sealed class EnumParser {
    /// <summary>
    /// Read by the five case-insensitive parsers only. It is not readonly, so an assignment inside
    /// this class would change matching for all five at once. InvariantCultureIgnoreCase folds case
    /// by invariant-culture rules, so results do not depend on the current thread culture.
    /// </summary>
    private static StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;
    /// <summary>
    /// Tests run in declaration order and the first equal key wins. A null input fails every ==
    /// test and ends in ArgumentException with a null message, not ArgumentNullException. Example:
    /// a string equal to ezih(936643283) returns Right, whose underlying value is 2.
    /// </summary>
    internal static PageSide ParsePageSide(string value) {
        // ezih is called afresh for every test, so an input matching the last entry costs one call
        // per entry tested before it.
        if (value == StringTable2.ezih(936642517)) {
            return PageSide.Even;
        }
        if (value == StringTable2.ezih(936649239)) {
            return PageSide.Left;
        }
        if (value == StringTable2.ezih(936643283)) {
            return PageSide.Right;
        }
        // The single-string constructor takes value as the message, so the rejected text shows in
        // the error; it is not a parameter name.
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Key 936663617 is the one ParseCompressionMode, ParseCaptionPosition, ParseScopeMode and
    /// several others map to their None member, and 936656227 is shared with the other Auto
    /// members. _2mod10 comes back as underlying value 3 because members number from zero in
    /// declaration order.
    /// </summary>
    internal static CheckDigitMethod ParseCheckDigitMethod(string value) {
        if (value == StringTable2.ezih(936663617)) {
            return CheckDigitMethod.None;
        }
        if (value == StringTable2.ezih(936989415)) {
            return CheckDigitMethod._1mod10;
        }
        if (value == StringTable2.ezih(936989426)) {
            return CheckDigitMethod._1mod10_1mod11;
        }
        if (value == StringTable2.ezih(936989318)) {
            return CheckDigitMethod._2mod10;
        }
        if (value == StringTable2.ezih(936656227)) {
            return CheckDigitMethod.Auto;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Accepts exactly two inputs; any other text, including a spelling that differs only in case,
    /// throws because == compares ordinally.
    /// </summary>
    internal static CompressionMode2 ParseCompressionMode(string value) {
        if (value == StringTable2.ezih(936663617)) {
            return CompressionMode2.None;
        }
        if (value == StringTable2.ezih(936989329)) {
            return CompressionMode2.FlateCompress;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// None is tested last, after four other keys, so a None input costs five ezih calls.
    /// </summary>
    internal static CaptionPosition ParseCaptionPosition(string value) {
        if (value == StringTable2.ezih(936379987)) {
            return CaptionPosition.Below;
        }
        if (value == StringTable2.ezih(936380015)) {
            return CaptionPosition.Above;
        }
        if (value == StringTable2.ezih(936989349)) {
            return CaptionPosition.AboveEmbedded;
        }
        if (value == StringTable2.ezih(936989257)) {
            return CaptionPosition.BelowEmbedded;
        }
        if (value == StringTable2.ezih(936663617)) {
            return CaptionPosition.None;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// The four tests run in the enum's declaration order, so a match on the nth test returns
    /// underlying value n minus one.
    /// </summary>
    internal static BarcodeSymbology ParseBarcodeSymbology(string value) {
        if (value == StringTable2.ezih(936989277)) {
            return BarcodeSymbology.UsCarrier;
        }
        if (value == StringTable2.ezih(936989293)) {
            return BarcodeSymbology.InternationalCarrier;
        }
        if (value == StringTable2.ezih(936989194)) {
            return BarcodeSymbology.SecureSymbol;
        }
        if (value == StringTable2.ezih(936989215)) {
            return BarcodeSymbology.StandardSymbol;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// None uses the shared key 936663617; Once, DataRef and Global use keys that no other method
    /// in this class tests.
    /// </summary>
    internal static ScopeMode ParseScopeMode(string value) {
        if (value == StringTable2.ezih(936382124)) {
            return ScopeMode.Once;
        }
        if (value == StringTable2.ezih(937388252)) {
            return ScopeMode.DataRef;
        }
        if (value == StringTable2.ezih(936608081)) {
            return ScopeMode.Global;
        }
        if (value == StringTable2.ezih(936663617)) {
            return ScopeMode.None;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Key 936396339 also yields DocumentAccess.Open, so the same input string is accepted by both
    /// parsers.
    /// </summary>
    internal static ConnectionState ParseConnectionState(string value) {
        if (value == StringTable2.ezih(936989218)) {
            return ConnectionState.Close;
        }
        if (value == StringTable2.ezih(936396339)) {
            return ConnectionState.Open;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Never throws: any unmatched input, including null, an empty string or a case variant,
    /// returns Other, so the result alone does not tell an unrecognised value from one that was
    /// meant to be Other.
    /// </summary>
    internal static FieldVisibility ParseFieldVisibility(string value) {
        if (value == StringTable2.ezih(936798065)) {
            return FieldVisibility.Visible;
        }
        if (value == StringTable2.ezih(936694592)) {
            return FieldVisibility.Hidden;
        }
        if (value == StringTable2.ezih(936989246)) {
            return FieldVisibility.Inactive;
        }
        if (value == StringTable2.ezih(937215602)) {
            return FieldVisibility.Invisible;
        }
        // Reached by every input that passes none of the four tests.
        return FieldVisibility.Other;
    }
    /// <summary>
    /// The ContentArea and PageArea keys 936988779 and 936989647 are also tested by
    /// ParsePageAreaScope, while PageEven and PageOdd are accepted only here.
    /// </summary>
    internal static PaginationArea ParsePaginationArea(string value) {
        if (value == StringTable2.ezih(936656227)) {
            return PaginationArea.Auto;
        }
        if (value == StringTable2.ezih(936988779)) {
            return PaginationArea.ContentArea;
        }
        if (value == StringTable2.ezih(936989647)) {
            return PaginationArea.PageArea;
        }
        if (value == StringTable2.ezih(936989656)) {
            return PaginationArea.PageEven;
        }
        if (value == StringTable2.ezih(936989673)) {
            return PaginationArea.PageOdd;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Tests follow the enum's order, so None comes back as underlying value 1 here, not 0 as in
    /// the enums that declare None first.
    /// </summary>
    internal static ButtonAppearance ParseButtonAppearance(string value) {
        if (value == StringTable2.ezih(936989122)) {
            return ButtonAppearance.Inverted;
        }
        if (value == StringTable2.ezih(936663617)) {
            return ButtonAppearance.None;
        }
        if (value == StringTable2.ezih(936704128)) {
            return ButtonAppearance.Outline;
        }
        if (value == StringTable2.ezih(936989691)) {
            return ButtonAppearance.Push;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Disabled, Error and Warning use the same keys as ParseValidationAction, but Ignore exists
    /// only here, so an Ignore input parses in this method and throws in that one.
    /// </summary>
    internal static ErrorHandling ParseErrorHandling(string value) {
        if (value == StringTable2.ezih(936391526)) {
            return ErrorHandling.Disabled;
        }
        if (value == StringTable2.ezih(936877319)) {
            return ErrorHandling.Error;
        }
        if (value == StringTable2.ezih(936684235)) {
            return ErrorHandling.Ignore;
        }
        if (value == StringTable2.ezih(936989680)) {
            return ErrorHandling.Warning;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// The Left, Right, Bottom and Top keys are the ones ParseTextAlignment and
    /// ParseVerticalAlignment compare case-insensitively; here the match is case-sensitive, so an
    /// input differing only in case can pass there and throw here.
    /// </summary>
    internal static LabelPlacement ParseLabelPlacement(string value) {
        if (value == StringTable2.ezih(936649239)) {
            return LabelPlacement.Left;
        }
        if (value == StringTable2.ezih(936643264)) {
            return LabelPlacement.Bottom;
        }
        if (value == StringTable2.ezih(936664147)) {
            return LabelPlacement.Inline;
        }
        if (value == StringTable2.ezih(936643283)) {
            return LabelPlacement.Right;
        }
        if (value == StringTable2.ezih(936664294)) {
            return LabelPlacement.Top;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Uses exactly the keys of ParseRequirementLevel; both enums declare Optional then Required,
    /// so Optional is 0 and Required is 1 in each.
    /// </summary>
    internal static Necessity ParseNecessity(string value) {
        if (value == StringTable2.ezih(936468811)) {
            return Necessity.Optional;
        }
        if (value == StringTable2.ezih(936468922)) {
            return Necessity.Required;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Runs the opposite direction, from member to string. A value outside the seven declared
    /// members, such as (MarkSymbol)9, skips every case and gets the same string as Default. These
    /// keys differ from the ones ParseMarkSymbol compares, and Square's key 936601686 is also the
    /// one FormatLineEnding uses.
    /// </summary>
    internal static string FormatMarkSymbol(MarkSymbol value) {
        switch (value) {
            case MarkSymbol.Default: return StringTable2.ezih(936645785);
            case MarkSymbol.Check: return StringTable2.ezih(937202475);
            case MarkSymbol.Circle: return StringTable2.ezih(937214761);
            case MarkSymbol.Cross: return StringTable2.ezih(937202471);
            case MarkSymbol.Diamond: return StringTable2.ezih(937211829);
            case MarkSymbol.Square: return StringTable2.ezih(936601686);
            case MarkSymbol.Star: return StringTable2.ezih(937202483);
        }
        // Reached only for undeclared values, because every declared member returns inside the
        // switch.
        return StringTable2.ezih(936645785);
    }
    /// <summary>
    /// Any value other than Round, including an undeclared cast such as (LineEnding2)5, yields the
    /// Square string, because the fallback reuses key 936601686.
    /// </summary>
    internal static string FormatLineEnding(LineEnding2 value) {
        switch (value) {
            case LineEnding2.Square: return StringTable2.ezih(936601686);
            case LineEnding2.Round: return StringTable2.ezih(936497542);
        }
        return StringTable2.ezih(936601686);
    }
    /// <summary>
    /// Square's key 936378974 is the one ParseLineEnding, ParseCornerStyle and ParseLineCap also
    /// map to their Square members. Star is tested last, so a Star input costs seven ezih calls.
    /// </summary>
    internal static MarkSymbol ParseMarkSymbol(string value) {
        if (value == StringTable2.ezih(936666828)) {
            return MarkSymbol.Default;
        }
        if (value == StringTable2.ezih(936441909)) {
            return MarkSymbol.Check;
        }
        if (value == StringTable2.ezih(936776466)) {
            return MarkSymbol.Circle;
        }
        if (value == StringTable2.ezih(936440851)) {
            return MarkSymbol.Cross;
        }
        if (value == StringTable2.ezih(936780934)) {
            return MarkSymbol.Diamond;
        }
        if (value == StringTable2.ezih(936378974)) {
            return MarkSymbol.Square;
        }
        if (value == StringTable2.ezih(936989570)) {
            return MarkSymbol.Star;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Same two keys and same member order as ParseCornerStyle, so both return underlying 0 for
    /// Square and 1 for Round.
    /// </summary>
    internal static LineEnding2 ParseLineEnding(string value) {
        if (value == StringTable2.ezih(936378974)) {
            return LineEnding2.Square;
        }
        if (value == StringTable2.ezih(936378946)) {
            return LineEnding2.Round;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Exit's key 936611875 is also ScriptEvent.Exit's key; Select's key is tested only here.
    /// </summary>
    internal static ClickAction ParseClickAction(string value) {
        if (value == StringTable2.ezih(936877614)) {
            return ClickAction.Select;
        }
        if (value == StringTable2.ezih(936611875)) {
            return ClickAction.Exit;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Four keys, none reused by another parser in this class; the first match decides and any
    /// other input throws with itself as the message.
    /// </summary>
    internal static InitializationPolicy ParseInitializationPolicy(string value) {
        if (value == StringTable2.ezih(936989599)) {
            return InitializationPolicy.UserControl;
        }
        if (value == StringTable2.ezih(936702293)) {
            return InitializationPolicy.Always;
        }
        if (value == StringTable2.ezih(936989613)) {
            return InitializationPolicy.MultiSelect;
        }
        if (value == StringTable2.ezih(936989619)) {
            return InitializationPolicy.OnEntry;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// ExportAndImport is tested first and has underlying value 0, so a default-initialised field
    /// of this type already equals it.
    /// </summary>
    internal static DataTransferMode ParseDataTransferMode(string value) {
        if (value == StringTable2.ezih(936989517)) {
            return DataTransferMode.ExportAndImport;
        }
        if (value == StringTable2.ezih(936989527)) {
            return DataTransferMode.ExportOnly;
        }
        if (value == StringTable2.ezih(936989542)) {
            return DataTransferMode.ImportOnly;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Shares both keys with ParseLineEnding and ParseLineCap; there is no third accepted value.
    /// </summary>
    internal static CornerStyle ParseCornerStyle(string value) {
        if (value == StringTable2.ezih(936378974)) {
            return CornerStyle.Square;
        }
        if (value == StringTable2.ezih(936378946)) {
            return CornerStyle.Round;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Nine ordinal tests in declaration order; a Raised input passes eight failed comparisons, and
    /// eight ezih calls, before it matches.
    /// </summary>
    internal static BorderStyle2 ParseBorderStyle(string value) {
        if (value == StringTable2.ezih(936656256)) {
            return BorderStyle2.Solid;
        }
        if (value == StringTable2.ezih(936989557)) {
            return BorderStyle2.DashDot;
        }
        if (value == StringTable2.ezih(936989457)) {
            return BorderStyle2.DashDotDot;
        }
        if (value == StringTable2.ezih(936656373)) {
            return BorderStyle2.Dashed;
        }
        if (value == StringTable2.ezih(936656378)) {
            return BorderStyle2.Dotted;
        }
        if (value == StringTable2.ezih(936390022)) {
            return BorderStyle2.Embossed;
        }
        if (value == StringTable2.ezih(936989472)) {
            return BorderStyle2.Etched;
        }
        if (value == StringTable2.ezih(936989447)) {
            return BorderStyle2.Lowered;
        }
        if (value == StringTable2.ezih(936989491)) {
            return BorderStyle2.Raised;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Same three keys as ParseSwitchMode, but compared with ==, so case matters here while
    /// ParseSwitchMode ignores it; the two also throw with different messages.
    /// </summary>
    internal static ToggleState ParseToggleState(string value) {
        if (value == StringTable2.ezih(936656227)) {
            return ToggleState.Auto;
        }
        if (value == StringTable2.ezih(936701968)) {
            return ToggleState.Off;
        }
        if (value == StringTable2.ezih(936701998)) {
            return ToggleState.On;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Host is declared and tested before the shared None key, so None has underlying value 1 in
    /// this enum.
    /// </summary>
    internal static RoleScope ParseRoleScope(string value) {
        if (value == StringTable2.ezih(936395261)) {
            return RoleScope.Host;
        }
        if (value == StringTable2.ezih(936663617)) {
            return RoleScope.None;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Calls value.Equals, so a null input throws NullReferenceException before any
    /// ArgumentException is reached. A non-null input matches regardless of letter case: if it
    /// differs from ezih(936476612) only in case, the result is BottomLeft, underlying value 2.
    /// </summary>
    internal static AnchorPosition ParseAnchorPosition(string value) {
        if (value.Equals(StringTable2.ezih(936476217), comparison)) {
            return AnchorPosition.TopLeft;
        }
        if (value.Equals(StringTable2.ezih(936989902), comparison)) {
            return AnchorPosition.BottomCenter;
        }
        if (value.Equals(StringTable2.ezih(936476612), comparison)) {
            return AnchorPosition.BottomLeft;
        }
        if (value.Equals(StringTable2.ezih(936476651), comparison)) {
            return AnchorPosition.BottomRight;
        }
        if (value.Equals(StringTable2.ezih(936989907), comparison)) {
            return AnchorPosition.MiddleCenter;
        }
        if (value.Equals(StringTable2.ezih(936989920), comparison)) {
            return AnchorPosition.MiddleLeft;
        }
        if (value.Equals(StringTable2.ezih(936989943), comparison)) {
            return AnchorPosition.MiddleRight;
        }
        if (value.Equals(StringTable2.ezih(936989829), comparison)) {
            return AnchorPosition.TopCenter;
        }
        if (value.Equals(StringTable2.ezih(936476619), comparison)) {
            return AnchorPosition.TopRight;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Square and Round use the shared keys; Butt's key 936378632 is tested only here, between
    /// them.
    /// </summary>
    internal static LineCap2 ParseLineCap(string value) {
        if (value == StringTable2.ezih(936378974)) {
            return LineCap2.Square;
        }
        if (value == StringTable2.ezih(936378632)) {
            return LineCap2.Butt;
        }
        if (value == StringTable2.ezih(936378946)) {
            return LineCap2.Round;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// The longest chain in the class: twenty-seven tests in declaration order, so ValidationState
    /// and any unknown input each cost twenty-seven ezih calls before returning or throwing.
    /// </summary>
    internal static ScriptEvent ParseScriptEvent(string value) {
        if (value == StringTable2.ezih(936406354)) {
            return ScriptEvent.Click;
        }
        if (value == StringTable2.ezih(936406343)) {
            return ScriptEvent.Change;
        }
        if (value == StringTable2.ezih(936989885)) {
            return ScriptEvent.DocClose;
        }
        if (value == StringTable2.ezih(936989774)) {
            return ScriptEvent.DocReady;
        }
        if (value == StringTable2.ezih(936989845)) {
            return ScriptEvent.Enter;
        }
        if (value == StringTable2.ezih(936611875)) {
            return ScriptEvent.Exit;
        }
        if (value == StringTable2.ezih(936385172)) {
            return ScriptEvent.Full;
        }
        if (value == StringTable2.ezih(936989723)) {
            return ScriptEvent.IndexChange;
        }
        if (value == StringTable2.ezih(936445815)) {
            return ScriptEvent.Initialize;
        }
        if (value == StringTable2.ezih(936990188)) {
            return ScriptEvent.MouseDown;
        }
        if (value == StringTable2.ezih(936989759)) {
            return ScriptEvent.MouseEnter;
        }
        if (value == StringTable2.ezih(936990204)) {
            return ScriptEvent.MouseExit;
        }
        if (value == StringTable2.ezih(936990124)) {
            return ScriptEvent.MouseUp;
        }
        if (value == StringTable2.ezih(936989737)) {
            return ScriptEvent.PostExecute;
        }
        if (value == StringTable2.ezih(936989791)) {
            return ScriptEvent.PostOpen;
        }
        if (value == StringTable2.ezih(936990092)) {
            return ScriptEvent.PostPrint;
        }
        if (value == StringTable2.ezih(936989800)) {
            return ScriptEvent.PostSave;
        }
        if (value == StringTable2.ezih(936989817)) {
            return ScriptEvent.PostSign;
        }
        if (value == StringTable2.ezih(936990158)) {
            return ScriptEvent.PostSubmit;
        }
        if (value == StringTable2.ezih(936990173)) {
            return ScriptEvent.PreExecute;
        }
        if (value == StringTable2.ezih(936990142)) {
            return ScriptEvent.PreOpen;
        }
        if (value == StringTable2.ezih(936989706)) {
            return ScriptEvent.PrePrint;
        }
        if (value == StringTable2.ezih(936990024)) {
            return ScriptEvent.PreSave;
        }
        if (value == StringTable2.ezih(936990042)) {
            return ScriptEvent.PreSign;
        }
        if (value == StringTable2.ezih(936990108)) {
            return ScriptEvent.PreSubmit;
        }
        if (value == StringTable2.ezih(936989857)) {
            return ScriptEvent.Ready;
        }
        if (value == StringTable2.ezih(936990036)) {
            return ScriptEvent.ValidationState;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// RefOnly is tested first and is 0; both keys are used only by this method.
    /// </summary>
    internal static ReferenceScope ParseReferenceScope(string value) {
        if (value == StringTable2.ezih(936990078)) {
            return ReferenceScope.RefOnly;
        }
        if (value == StringTable2.ezih(936989960)) {
            return ReferenceScope.RefAndDescendents;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Open shares key 936396339 with ConnectionState.Open; the other three keys are tested only
    /// here.
    /// </summary>
    internal static DocumentAccess ParseDocumentAccess(string value) {
        if (value == StringTable2.ezih(936396339)) {
            return DocumentAccess.Open;
        }
        if (value == StringTable2.ezih(936989968)) {
            return DocumentAccess.NonInteractive;
        }
        if (value == StringTable2.ezih(936990011)) {
            return DocumentAccess.Protected;
        }
        if (value == StringTable2.ezih(936392353)) {
            return DocumentAccess.ReadOnly;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Six ordinal tests matching declaration order, so Position comes back as 0 and Tb as 5.
    /// </summary>
    internal static LayoutDirection ParseLayoutDirection(string value) {
        if (value == StringTable2.ezih(936649956)) {
            return LayoutDirection.Position;
        }
        if (value == StringTable2.ezih(936798679)) {
            return LayoutDirection.Lr_tb;
        }
        if (value == StringTable2.ezih(936382347)) {
            return LayoutDirection.Rl_tb;
        }
        if (value == StringTable2.ezih(936403965)) {
            return LayoutDirection.Row;
        }
        if (value == StringTable2.ezih(936694861)) {
            return LayoutDirection.Table;
        }
        if (value == StringTable2.ezih(936382343)) {
            return LayoutDirection.Tb;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// None is tested first and is 0, so default(PairingMode) equals None.
    /// </summary>
    internal static PairingMode ParsePairingMode(string value) {
        if (value == StringTable2.ezih(936663617)) {
            return PairingMode.None;
        }
        if (value == StringTable2.ezih(936990411)) {
            return PairingMode.Pair;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// All's key 936897874 is also SubsetMode.All's key, though All is 0 here and 1 there.
    /// </summary>
    internal static MatchScope ParseMatchScope(string value) {
        if (value == StringTable2.ezih(936897874)) {
            return MatchScope.All;
        }
        if (value == StringTable2.ezih(937387381)) {
            return MatchScope.Word;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Normal's key 936703654 is also FontWeight.Normal's, so one input string parses as Normal in
    /// both methods.
    /// </summary>
    internal static FontStyle2 ParseFontStyle(string value) {
        if (value == StringTable2.ezih(936703654)) {
            return FontStyle2.Normal;
        }
        if (value == StringTable2.ezih(936664120)) {
            return FontStyle2.Italic;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Shares the Normal key with ParseFontStyle; Bold's key is tested only here.
    /// </summary>
    internal static FontWeight ParseFontWeight(string value) {
        if (value == StringTable2.ezih(936703654)) {
            return FontWeight.Normal;
        }
        if (value == StringTable2.ezih(936664090)) {
            return FontWeight.Bold;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Link is 0 and Embed is 1; both keys are used only here.
    /// </summary>
    internal static AttachmentKind ParseAttachmentKind(string value) {
        if (value == StringTable2.ezih(936694694)) {
            return AttachmentKind.Link;
        }
        if (value == StringTable2.ezih(936407689)) {
            return AttachmentKind.Embed;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Accepts the shared None key plus the ContentArea and PageArea keys of ParsePaginationArea;
    /// PageEven or PageOdd inputs that ParsePaginationArea accepts throw here.
    /// </summary>
    internal static PageAreaScope ParsePageAreaScope(string value) {
        if (value == StringTable2.ezih(936663617)) {
            return PageAreaScope.None;
        }
        if (value == StringTable2.ezih(936988779)) {
            return PageAreaScope.ContentArea;
        }
        if (value == StringTable2.ezih(936989647)) {
            return PageAreaScope.PageArea;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Tests Include, All, Exclude in declaration order; All's key is shared with ParseMatchScope.
    /// </summary>
    internal static SubsetMode ParseSubsetMode(string value) {
        if (value == StringTable2.ezih(936990400)) {
            return SubsetMode.Include;
        }
        if (value == StringTable2.ezih(936897874)) {
            return SubsetMode.All;
        }
        if (value == StringTable2.ezih(936990418)) {
            return SubsetMode.Exclude;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Case-insensitive via value.Equals, so a null input throws NullReferenceException rather than
    /// ArgumentException.
    /// </summary>
    internal static SwitchMode ParseSwitchMode(string value) {
        if (value.Equals(StringTable2.ezih(936656227), comparison)) {
            return SwitchMode.Auto;
        }
        if (value.Equals(StringTable2.ezih(936701968), comparison)) {
            return SwitchMode.Off;
        }
        if (value.Equals(StringTable2.ezih(936701998), comparison)) {
            return SwitchMode.On;
        }
        // The message comes from key 936642574 rather than the rejected input, so the bad text
        // does not appear in the error; ParseTextAlignment throws with the same key.
        throw new ArgumentException(StringTable2.ezih(936642574));
    }
    /// <summary>
    /// Any's key 936684311 is shared with PageParityFilter.Any and PageMatch.Any, each of which is
    /// tested first and has underlying value 0.
    /// </summary>
    internal static EmptinessFilter ParseEmptinessFilter(string value) {
        if (value == StringTable2.ezih(936684311)) {
            return EmptinessFilter.Any;
        }
        if (value == StringTable2.ezih(936822018)) {
            return EmptinessFilter.Blank;
        }
        if (value == StringTable2.ezih(936990444)) {
            return EmptinessFilter.NotBlank;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Even's key is the one ParsePageSide maps to PageSide.Even; Odd's key 936642527 is used only
    /// here.
    /// </summary>
    internal static PageParityFilter ParsePageParityFilter(string value) {
        if (value == StringTable2.ezih(936684311)) {
            return PageParityFilter.Any;
        }
        if (value == StringTable2.ezih(936642517)) {
            return PageParityFilter.Even;
        }
        if (value == StringTable2.ezih(936642527)) {
            return PageParityFilter.Odd;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// First's key 936651824 is also NavigationDirection.First's; Rest is tested last and is 4.
    /// </summary>
    internal static PageMatch ParsePageMatch(string value) {
        if (value == StringTable2.ezih(936684311)) {
            return PageMatch.Any;
        }
        if (value == StringTable2.ezih(936651824)) {
            return PageMatch.First;
        }
        if (value == StringTable2.ezih(936682307)) {
            return PageMatch.Last;
        }
        if (value == StringTable2.ezih(936469922)) {
            return PageMatch.Only;
        }
        if (value == StringTable2.ezih(936652236)) {
            return PageMatch.Rest;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Three keys used only here; OrderedOccurrence is tested first and is 0.
    /// </summary>
    internal static PaginationMode ParsePaginationMode(string value) {
        if (value == StringTable2.ezih(936990461)) {
            return PaginationMode.OrderedOccurrence;
        }
        if (value == StringTable2.ezih(936990341)) {
            return PaginationMode.DuplexPaginated;
        }
        if (value == StringTable2.ezih(936990383)) {
            return PaginationMode.SimplexPaginated;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Case-insensitive; the Left and Right keys are those that ParsePageSide, ParseLabelPlacement
    /// and ParseNavigationDirection test case-sensitively. A null input throws
    /// NullReferenceException from value.Equals.
    /// </summary>
    internal static TextAlignment2 ParseTextAlignment(string value) {
        if (value.Equals(StringTable2.ezih(936649239), comparison)) {
            return TextAlignment2.Left;
        }
        if (value.Equals(StringTable2.ezih(936643918), comparison)) {
            return TextAlignment2.Center;
        }
        if (value.Equals(StringTable2.ezih(936657310), comparison)) {
            return TextAlignment2.Justify;
        }
        if (value.Equals(StringTable2.ezih(937203738), comparison)) {
            return TextAlignment2.JustifyAll;
        }
        if (value.Equals(StringTable2.ezih(937203753), comparison)) {
            return TextAlignment2.Radix;
        }
        if (value.Equals(StringTable2.ezih(936643283), comparison)) {
            return TextAlignment2.Right;
        }
        // Throws with the same table message as ParseSwitchMode, not with the input.
        throw new ArgumentException(StringTable2.ezih(936642574));
    }
    /// <summary>
    /// Case-insensitive like ParseTextAlignment, but a rejected input becomes the message. Top and
    /// Bottom share keys with ParseLabelPlacement.
    /// </summary>
    internal static VerticalAlignment2 ParseVerticalAlignment(string value) {
        if (value.Equals(StringTable2.ezih(936664294), comparison)) {
            return VerticalAlignment2.Top;
        }
        if (value.Equals(StringTable2.ezih(936643264), comparison)) {
            return VerticalAlignment2.Bottom;
        }
        if (value.Equals(StringTable2.ezih(936681555), comparison)) {
            return VerticalAlignment2.Middle;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Six ordinal tests; Vertical and Horizontal use keys that no other parser in this class
    /// tests.
    /// </summary>
    internal static PatternStyle ParsePatternStyle(string value) {
        if (value == StringTable2.ezih(936990384)) {
            return PatternStyle.CrossHatch;
        }
        if (value == StringTable2.ezih(936990279)) {
            return PatternStyle.CrossDiagonal;
        }
        if (value == StringTable2.ezih(936990315)) {
            return PatternStyle.DiagonalLeft;
        }
        if (value == StringTable2.ezih(936990328)) {
            return PatternStyle.DiagonalRight;
        }
        if (value == StringTable2.ezih(936694809)) {
            return PatternStyle.Vertical;
        }
        if (value == StringTable2.ezih(936694826)) {
            return PatternStyle.Horizontal;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// ToEdge is 0 and ToCenter is 1; any other input throws.
    /// </summary>
    internal static AlignmentTarget ParseAlignmentTarget(string value) {
        if (value == StringTable2.ezih(936990220)) {
            return AlignmentTarget.ToEdge;
        }
        if (value == StringTable2.ezih(936990239)) {
            return AlignmentTarget.ToCenter;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// All three keys are tested only in this method; Verify is last and is 2.
    /// </summary>
    internal static SignatureAction ParseSignatureAction(string value) {
        if (value == StringTable2.ezih(936990248)) {
            return SignatureAction.Sign;
        }
        if (value == StringTable2.ezih(936643019)) {
            return SignatureAction.Clear;
        }
        if (value == StringTable2.ezih(936990245)) {
            return SignatureAction.Verify;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Manual is tested first and is 0; Auto shares key 936656227 with the other Auto parsers and
    /// is 1 here.
    /// </summary>
    internal static RecalcMode ParseRecalcMode(string value) {
        if (value == StringTable2.ezih(936439840)) {
            return RecalcMode.Manual;
        }
        if (value == StringTable2.ezih(936656227)) {
            return RecalcMode.Auto;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Name's key 936661277 is also DescriptionSource.Name's; None uses the shared key and is 1
    /// here.
    /// </summary>
    internal static LabelKind ParseLabelKind(string value) {
        if (value == StringTable2.ezih(936661277)) {
            return LabelKind.Name;
        }
        if (value == StringTable2.ezih(936663617)) {
            return LabelKind.None;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Ordered, Choice, Unordered map to 0, 1 and 2; the keys are used only here.
    /// </summary>
    internal static ListKind ParseListKind(string value) {
        if (value == StringTable2.ezih(936990256)) {
            return ListKind.Ordered;
        }
        if (value == StringTable2.ezih(936990658)) {
            return ListKind.Choice;
        }
        if (value == StringTable2.ezih(936990685)) {
            return ListKind.Unordered;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Six ordinal tests in declaration order, so Xdp comes back as 0 and Xml as 5.
    /// </summary>
    internal static SubmitFormat ParseSubmitFormat(string value) {
        if (value == StringTable2.ezih(937324331)) {
            return SubmitFormat.Xdp;
        }
        if (value == StringTable2.ezih(936990701)) {
            return SubmitFormat.Formdata;
        }
        if (value == StringTable2.ezih(936662191)) {
            return SubmitFormat.Pdf;
        }
        if (value == StringTable2.ezih(936990718)) {
            return SubmitFormat.Urlencoded;
        }
        if (value == StringTable2.ezih(936990605)) {
            return SubmitFormat.Xfd;
        }
        if (value == StringTable2.ezih(936645881)) {
            return SubmitFormat.Xml;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Seven tests that reuse the First, Left and Right keys of other parsers; Up is last and costs
    /// seven ezih calls.
    /// </summary>
    internal static NavigationDirection ParseNavigationDirection(string value) {
        if (value == StringTable2.ezih(936694697)) {
            return NavigationDirection.Next;
        }
        if (value == StringTable2.ezih(936440755)) {
            return NavigationDirection.Back;
        }
        if (value == StringTable2.ezih(936990619)) {
            return NavigationDirection.Down;
        }
        if (value == StringTable2.ezih(936651824)) {
            return NavigationDirection.First;
        }
        if (value == StringTable2.ezih(936649239)) {
            return NavigationDirection.Left;
        }
        if (value == StringTable2.ezih(936643283)) {
            return NavigationDirection.Right;
        }
        if (value == StringTable2.ezih(936990608)) {
            return NavigationDirection.Up;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Tests Warning first, so Warning is 0 here but 3 in ErrorHandling; casting between the two
    /// enums does not carry a member across even though three keys are shared.
    /// </summary>
    internal static ValidationAction ParseValidationAction(string value) {
        if (value == StringTable2.ezih(936989680)) {
            return ValidationAction.Warning;
        }
        if (value == StringTable2.ezih(936391526)) {
            return ValidationAction.Disabled;
        }
        if (value == StringTable2.ezih(936877319)) {
            return ValidationAction.Error;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Mirrors ParseNecessity key for key, returning a different enum type.
    /// </summary>
    internal static RequirementLevel ParseRequirementLevel(string value) {
        if (value == StringTable2.ezih(936468811)) {
            return RequirementLevel.Optional;
        }
        if (value == StringTable2.ezih(936468922)) {
            return RequirementLevel.Required;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// None is tested first and is 0; the Base64 and Package keys are tested only here.
    /// </summary>
    internal static BinaryEncoding ParseBinaryEncoding(string value) {
        if (value == StringTable2.ezih(936663617)) {
            return BinaryEncoding.None;
        }
        if (value == StringTable2.ezih(936881885)) {
            return BinaryEncoding.Base64;
        }
        if (value == StringTable2.ezih(936692038)) {
            return BinaryEncoding.Package;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Import is 0 and Remerge is 1; any other input throws.
    /// </summary>
    internal static MergeMode ParseMergeMode(string value) {
        if (value == StringTable2.ezih(936469824)) {
            return MergeMode.Import;
        }
        if (value == StringTable2.ezih(936990639)) {
            return MergeMode.Remerge;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Both sits between Client and Server in test and declaration order, so it is 1.
    /// </summary>
    internal static ValidationSide ParseValidationSide(string value) {
        if (value == StringTable2.ezih(936990649)) {
            return ValidationSide.Client;
        }
        if (value == StringTable2.ezih(936380732)) {
            return ValidationSide.Both;
        }
        if (value == StringTable2.ezih(936990644)) {
            return ValidationSide.Server;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// None is fourth here, underlying value 3, unlike the enums that declare None first.
    /// </summary>
    internal static ImageScaling ParseImageScaling(string value) {
        if (value == StringTable2.ezih(936990535)) {
            return ImageScaling.Fit;
        }
        if (value == StringTable2.ezih(936990557)) {
            return ImageScaling.Actual;
        }
        if (value == StringTable2.ezih(936649220)) {
            return ImageScaling.Height;
        }
        if (value == StringTable2.ezih(936663617)) {
            return ImageScaling.None;
        }
        if (value == StringTable2.ezih(936649812)) {
            return ImageScaling.Width;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Filler is 0 and Author is 1; both keys are used only here.
    /// </summary>
    internal static ContentRole ParseContentRole(string value) {
        if (value == StringTable2.ezih(936990568)) {
            return ContentRole.Filler;
        }
        if (value == StringTable2.ezih(936943646)) {
            return ContentRole.Author;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Portrait is 0 and Landscape is 1; any other input, in any case, throws.
    /// </summary>
    internal static PageOrientation ParsePageOrientation(string value) {
        if (value == StringTable2.ezih(936389986)) {
            return PageOrientation.Portrait;
        }
        if (value == StringTable2.ezih(936390003)) {
            return PageOrientation.Landscape;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Name shares its key with ParseLabelKind; Custom is tested first and is 0.
    /// </summary>
    internal static DescriptionSource ParseDescriptionSource(string value) {
        if (value == StringTable2.ezih(936565164)) {
            return DescriptionSource.Custom;
        }
        if (value == StringTable2.ezih(936403205)) {
            return DescriptionSource.Caption;
        }
        if (value == StringTable2.ezih(936661277)) {
            return DescriptionSource.Name;
        }
        if (value == StringTable2.ezih(936990587)) {
            return DescriptionSource.ToolTip;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Case-insensitive via value.Equals, so null throws NullReferenceException; a rejected
    /// non-null input becomes the message.
    /// </summary>
    internal static MoveDirection ParseMoveDirection(string value) {
        if (value.Equals(StringTable2.ezih(936990581), comparison)) {
            return MoveDirection.ToRight;
        }
        if (value.Equals(StringTable2.ezih(936990471), comparison)) {
            return MoveDirection.ToBottom;
        }
        if (value.Equals(StringTable2.ezih(936990480), comparison)) {
            return MoveDirection.ToLeft;
        }
        if (value.Equals(StringTable2.ezih(936990499), comparison)) {
            return MoveDirection.ToTop;
        }
        throw new ArgumentException(value);
    }
    /// <summary>
    /// Members number from zero in declaration order, here and in every enum below, so reordering
    /// members changes any stored numeric value.
    /// </summary>
    internal enum ContentRole {
        Filler,
        Author,
    }
    /// <summary>
    /// Produced by ParsePaginationArea; ContentArea and PageArea are 1 and 2, unlike PageAreaScope
    /// where they are also 1 and 2 only because None takes 0.
    /// </summary>
    internal enum PaginationArea {
        Auto,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd,
    }
    internal enum BorderStyle2 {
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
    internal enum ReferenceScope {
        RefOnly,
        RefAndDescendents,
    }
    internal enum LineEnding2 {
        Square,
        Round,
    }
    /// <summary>
    /// None is declared last, so it is 4; default(CaptionPosition) is Below.
    /// </summary>
    internal enum CaptionPosition {
        Below,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None,
    }
    internal enum FontStyle2 {
        Normal,
        Italic,
    }
    internal enum PageSide {
        Even,
        Left,
        Right,
    }
    internal enum MatchScope {
        All,
        Word,
    }
    internal enum ValidationSide {
        Client,
        Both,
        Server,
    }
    /// <summary>
    /// None is 3; default(ScopeMode) is Once.
    /// </summary>
    internal enum ScopeMode {
        Once,
        DataRef,
        Global,
        None,
    }
    internal enum LineCap2 {
        Square,
        Butt,
        Round,
    }
    /// <summary>
    /// Members with leading underscores are returned by ParseCheckDigitMethod as they stand.
    /// </summary>
    internal enum CheckDigitMethod {
        None,
        _1mod10,
        _1mod10_1mod11,
        _2mod10,
        Auto,
    }
    internal enum BinaryEncoding {
        None,
        Base64,
        Package,
    }
    internal enum PageMatch {
        Any,
        First,
        Last,
        Only,
        Rest,
    }
    internal enum CompressionMode2 {
        None,
        FlateCompress,
    }
    internal enum DocumentAccess {
        Open,
        NonInteractive,
        Protected,
        ReadOnly,
    }
    internal enum RequirementLevel {
        Optional,
        Required,
    }
    internal enum PatternStyle {
        CrossHatch,
        CrossDiagonal,
        DiagonalLeft,
        DiagonalRight,
        Vertical,
        Horizontal,
    }
    internal enum Necessity {
        Optional,
        Required,
    }
    /// <summary>
    /// Declaration order matches the test order in ParseScriptEvent, so the nth test returns value
    /// n minus one.
    /// </summary>
    internal enum ScriptEvent {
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
    internal enum DataTransferMode {
        ExportAndImport,
        ExportOnly,
        ImportOnly,
    }
    internal enum PairingMode {
        None,
        Pair,
    }
    internal enum MoveDirection {
        ToRight,
        ToBottom,
        ToLeft,
        ToTop,
    }
    internal enum BarcodeSymbology {
        UsCarrier,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol,
    }
    internal enum SignatureAction {
        Sign,
        Clear,
        Verify,
    }
    internal enum SubmitFormat {
        Xdp,
        Formdata,
        Pdf,
        Urlencoded,
        Xfd,
        Xml,
    }
    /// <summary>
    /// Produced by ParseTextAlignment, which returns six of the seven members; Default is 6.
    /// </summary>
    internal enum TextAlignment2 {
        Left,
        Center,
        Justify,
        JustifyAll,
        Radix,
        Right,
        Default,
    }
    internal enum FontWeight {
        Normal,
        Bold,
    }
    /// <summary>
    /// Warning 0, Disabled 1, Error 2, a different numbering from ErrorHandling.
    /// </summary>
    internal enum ValidationAction {
        Warning,
        Disabled,
        Error,
    }
    internal enum InitializationPolicy {
        UserControl,
        Always,
        MultiSelect,
        OnEntry,
    }
    internal enum LabelKind {
        Name,
        None,
    }
    internal enum LabelPlacement {
        Left,
        Bottom,
        Inline,
        Right,
        Top,
    }
    internal enum AlignmentTarget {
        ToEdge,
        ToCenter,
    }
    internal enum ButtonAppearance {
        Inverted,
        None,
        Outline,
        Push,
    }
    internal enum PageParityFilter {
        Any,
        Even,
        Odd,
    }
    internal enum ToggleState {
        Auto,
        Off,
        On,
    }
    /// <summary>
    /// Other, value 4, is what ParseFieldVisibility returns for every unmatched input.
    /// </summary>
    internal enum FieldVisibility {
        Visible,
        Hidden,
        Inactive,
        Invisible,
        Other,
    }
    internal enum ClickAction {
        Select,
        Exit,
    }
    internal enum ImageScaling {
        Fit,
        Actual,
        Height,
        None,
        Width,
    }
    internal enum SwitchMode {
        Auto,
        Off,
        On,
    }
    internal enum CornerStyle {
        Square,
        Round,
    }
    internal enum ConnectionState {
        Close,
        Open,
    }
    /// <summary>
    /// Disabled 0, Error 1, Ignore 2, Warning 3.
    /// </summary>
    internal enum ErrorHandling {
        Disabled,
        Error,
        Ignore,
        Warning,
    }
    internal enum PaginationMode {
        OrderedOccurrence,
        DuplexPaginated,
        SimplexPaginated,
    }
    internal enum MergeMode {
        Import,
        Remerge,
    }
    internal enum RoleScope {
        Host,
        None,
    }
    internal enum LayoutDirection {
        Position,
        Lr_tb,
        Rl_tb,
        Row,
        Table,
        Tb,
    }
    internal enum RecalcMode {
        Manual,
        Auto,
    }
    internal enum AttachmentKind {
        Link,
        Embed,
    }
    /// <summary>
    /// Converted both ways, by ParseMarkSymbol and FormatMarkSymbol; FormatMarkSymbol treats any
    /// undeclared value like Default, which is 0.
    /// </summary>
    internal enum MarkSymbol {
        Default,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star,
    }
    /// <summary>
    /// Default is 3; ParseVerticalAlignment returns Top, Bottom or Middle.
    /// </summary>
    internal enum VerticalAlignment2 {
        Top,
        Bottom,
        Middle,
        Default,
    }
    internal enum SubsetMode {
        Include,
        All,
        Exclude,
    }
    internal enum EmptinessFilter {
        Any,
        Blank,
        NotBlank,
    }
    internal enum ListKind {
        Ordered,
        Choice,
        Unordered,
    }
    internal enum PageOrientation {
        Portrait,
        Landscape,
    }
    /// <summary>
    /// Declaration order is not grid order: TopLeft is 0 but TopRight is 8, so code must not derive
    /// row or column from the numeric value.
    /// </summary>
    internal enum AnchorPosition {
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
    internal enum PageAreaScope {
        None,
        ContentArea,
        PageArea,
    }
    internal enum DescriptionSource {
        Custom,
        Caption,
        Name,
        ToolTip,
    }
    /// <summary>
    /// Next is 0 and Up is 6; First, Left and Right come from keys shared with other parsers.
    /// </summary>
    internal enum NavigationDirection {
        Next,
        Back,
        Down,
        First,
        Left,
        Right,
        Up,
    }
}
