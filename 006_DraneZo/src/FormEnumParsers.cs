/*
 * Turns text values into the nested enums below. Each check fetches a string from StringTable2 by
 * an integer key, one lookup per check, and the first equal entry decides the result. Most parsers
 * compare with the string == operator, which is ordinal and case-sensitive, and throw
 * ArgumentException when nothing matches. Five parsers instead call value.Equals with the shared
 * ignoreCase comparison, and ParseFieldVisibility falls back to Other instead of throwing.
 * GlyphText and ShapeGlyph run the other way, returning table text for an enum value through a
 * default branch rather than an exception. Many keys recur across parsers, so one table entry can
 * feed several unrelated enums; the ignoreCase field is the only state the methods share, and no
 * call order is required.
 */
using System;

/// <summary>
/// All methods and the one field are static, so callers need no instance. The nested enums are
/// named from outside the class as FormEnumParsers.PageSide and so on.
/// </summary>
internal sealed class FormEnumParsers
{
    /// <summary>
    /// This is the comparison used by the five case-insensitive parsers: anchor, toggle, text
    /// alignment, vertical alignment and flow direction. It is static and not readonly, so
    /// assigning it changes how all five match. Invariant culture keeps their results independent
    /// of the current thread's culture.
    /// </summary>
    private static StringComparison ignoreCase = StringComparison.InvariantCultureIgnoreCase;

    internal static PageSide ParsePageSide(string value)
    {
        // Even uses the same table key as ParsePageParity's Even branch. Left and Right share keys
        // with ParseEdgePosition, ParseTextAlignment and ParseNavigationDirection, so editing one
        // of those table entries changes every parser that reads it.
        if (value == StringTable2.GetString2(-1499686783)) return PageSide.Even;
        if (value == StringTable2.GetString2(-1499677489)) return PageSide.Left;
        if (value == StringTable2.GetString2(-1499687541)) return PageSide.Right;
        // The rejected input itself becomes the exception message, so the caller can see which
        // value was not recognised.
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The checks run in the enum's declaration order, so the first check maps to value 0 (None)
    /// and the last to value 4 (Auto).
    /// </summary>
    internal static CheckDigitScheme ParseCheckDigitScheme(string value)
    {
        // This None key is also read by ParseCompressionMethod, ParseLabelPlacement,
        // ParseScriptRunPolicy, ParseHighlightStyle, ParseHostTarget, ParseKeyPairing,
        // ParseBorderScope, ParseEncodingType and ParseScalingMode for their None members.
        if (value == StringTable2.GetString2(-1499675363)) return CheckDigitScheme.None;
        if (value == StringTable2.GetString2(-1500401828)) return CheckDigitScheme._1mod10;
        if (value == StringTable2.GetString2(-1500401845)) return CheckDigitScheme._1mod10_1mod11;
        if (value == StringTable2.GetString2(-1500401793)) return CheckDigitScheme._2mod10;
        // This Auto key is shared with ParsePrintScope, ParseScrollMode, ParseToggleMode and
        // ParseLayoutMode.
        if (value == StringTable2.GetString2(-1499684293)) return CheckDigitScheme.Auto;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Only two table strings are accepted. Any other text, including either string in a different
    /// letter case, throws.
    /// </summary>
    internal static CompressionMethod ParseCompressionMethod(string value)
    {
        if (value == StringTable2.GetString2(-1499675363)) return CompressionMethod.None;
        if (value == StringTable2.GetString2(-1500401814)) return CompressionMethod.FlateCompress;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The checks follow the enum's declaration order, so the returned value equals the index of
    /// the matching check, from Below as 0 to None as 4.
    /// </summary>
    internal static LabelPlacement ParseLabelPlacement(string value)
    {
        if (value == StringTable2.GetString2(-1499948706)) return LabelPlacement.Below;
        if (value == StringTable2.GetString2(-1499948726)) return LabelPlacement.Above;
        if (value == StringTable2.GetString2(-1500401890)) return LabelPlacement.AboveEmbedded;
        if (value == StringTable2.GetString2(-1500401918)) return LabelPlacement.BelowEmbedded;
        if (value == StringTable2.GetString2(-1499675363)) return LabelPlacement.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None of these four keys is read by any other method in this class, so changing them affects
    /// only this parser.
    /// </summary>
    internal static PostalSymbology ParsePostalSymbology(string value)
    {
        if (value == StringTable2.GetString2(-1500401866)) return PostalSymbology.UsCarrier;
        if (value == StringTable2.GetString2(-1500401882)) return PostalSymbology.InternationalCarrier;
        if (value == StringTable2.GetString2(-1500401981)) return PostalSymbology.SecureSymbol;
        if (value == StringTable2.GetString2(-1500401932)) return PostalSymbology.StandardSymbol;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// default(ScriptRunPolicy) is Once (value 0), because None is declared last with value 3, even
    /// though it is matched through the shared None key.
    /// </summary>
    internal static ScriptRunPolicy ParseScriptRunPolicy(string value)
    {
        if (value == StringTable2.GetString2(-1499950705)) return ScriptRunPolicy.Once;
        if (value == StringTable2.GetString2(-1499997307)) return ScriptRunPolicy.DataRef;
        if (value == StringTable2.GetString2(-1499783218)) return ScriptRunPolicy.Global;
        if (value == StringTable2.GetString2(-1499675363)) return ScriptRunPolicy.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Close is checked first and has value 0, so default(OpenState) is Close. The Open key is the
    /// same one ParseDocumentAccess uses for DocumentAccess.Open.
    /// </summary>
    internal static OpenState ParseOpenState(string value)
    {
        if (value == StringTable2.GetString2(-1500402021)) return OpenState.Close;
        if (value == StringTable2.GetString2(-1499932520)) return OpenState.Open;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This is the only parser in the class that never throws. Any value equal to none of the four
    /// table entries maps to Other.
    /// </summary>
    internal static FieldVisibility ParseFieldVisibility(string value)
    {
        if (value == StringTable2.GetString2(-1499531225)) return FieldVisibility.Visible;
        if (value == StringTable2.GetString2(-1499706340)) return FieldVisibility.Hidden;
        if (value == StringTable2.GetString2(-1500402025)) return FieldVisibility.Inactive;
        if (value == StringTable2.GetString2(-1500235200)) return FieldVisibility.Invisible;
        // Other is declared last, with value 4, and has no table string of its own, so in this
        // class it arises only from this fallback.
        return FieldVisibility.Other;
    }

    /// <summary>
    /// ContentArea and PageArea use the same keys as ParseBorderScope's matching branches. PageEven
    /// and PageOdd have keys of their own that ParsePageParity does not share.
    /// </summary>
    internal static PrintScope ParsePrintScope(string value)
    {
        if (value == StringTable2.GetString2(-1499684293)) return PrintScope.Auto;
        if (value == StringTable2.GetString2(-1500393167)) return PrintScope.ContentArea;
        if (value == StringTable2.GetString2(-1500402044)) return PrintScope.PageArea;
        if (value == StringTable2.GetString2(-1500401995)) return PrintScope.PageEven;
        if (value == StringTable2.GetString2(-1500402014)) return PrintScope.PageOdd;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// default(HighlightStyle) is Inverted (value 0). None is the second member, value 1, although
    /// it uses the common None key.
    /// </summary>
    internal static HighlightStyle ParseHighlightStyle(string value)
    {
        if (value == StringTable2.GetString2(-1500393336)) return HighlightStyle.Inverted;
        if (value == StringTable2.GetString2(-1499675363)) return HighlightStyle.None;
        if (value == StringTable2.GetString2(-1499699364)) return HighlightStyle.Outline;
        if (value == StringTable2.GetString2(-1500402096)) return HighlightStyle.Push;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Disabled, Error and Warning read the same table keys as ParseAlertLevel, but the two enums
    /// order them differently. Warning is 3 here and 0 in AlertLevel, so casting one enum to the
    /// other by number would change its meaning.
    /// </summary>
    internal static ValidationAction ParseValidationAction(string value)
    {
        if (value == StringTable2.GetString2(-1499943887)) return ValidationAction.Disabled;
        if (value == StringTable2.GetString2(-1499528713)) return ValidationAction.Error;
        // Ignore has no counterpart among ParseAlertLevel's keys, so this string has no AlertLevel
        // equivalent.
        if (value == StringTable2.GetString2(-1499712099)) return ValidationAction.Ignore;
        if (value == StringTable2.GetString2(-1500402099)) return ValidationAction.Warning;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Top and Bottom share keys with ParseVerticalAlignment. Here they are compared with == and
    /// must match case exactly, while ParseVerticalAlignment ignores case, so a value that differs
    /// only in letter case is accepted there and rejected here.
    /// </summary>
    internal static EdgePosition ParseEdgePosition(string value)
    {
        if (value == StringTable2.GetString2(-1499677489)) return EdgePosition.Left;
        if (value == StringTable2.GetString2(-1499687524)) return EdgePosition.Bottom;
        if (value == StringTable2.GetString2(-1499675893)) return EdgePosition.Inline;
        if (value == StringTable2.GetString2(-1499687541)) return EdgePosition.Right;
        if (value == StringTable2.GetString2(-1499675714)) return EdgePosition.Top;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This reads the same two keys as ParseArgumentRequirement, and both enums declare Optional as
    /// 0 and Required as 1, so the two parsers accept the same strings and give the same numbers.
    /// </summary>
    internal static FieldRequirement ParseFieldRequirement(string value)
    {
        if (value == StringTable2.GetString2(-1499857254)) return FieldRequirement.Optional;
        if (value == StringTable2.GetString2(-1499857171)) return FieldRequirement.Required;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This converts in the opposite direction from the parsers, returning table text for a glyph
    /// style. Its keys differ from the ones ParseGlyphStyle compares against, so the returned text
    /// is not shown to parse back through that method.
    /// </summary>
    internal static string GlyphText(GlyphStyle style)
    {
        switch (style)
        {
            case GlyphStyle.Default:
                return StringTable2.GetString2(-1499690155);
            case GlyphStyle.Check:
                return StringTable2.GetString2(-1500124109);
            case GlyphStyle.Circle:
                return StringTable2.GetString2(-1500234324);
            case GlyphStyle.Cross:
                return StringTable2.GetString2(-1500124113);
            case GlyphStyle.Diamond:
                return StringTable2.GetString2(-1500247985);
            case GlyphStyle.Square:
                return StringTable2.GetString2(-1499727792);
            case GlyphStyle.Star:
                return StringTable2.GetString2(-1500124197);
            // Values outside the declared members, for example a GlyphStyle cast from 99, get the
            // same text as Default instead of an exception.
            default:
                return StringTable2.GetString2(-1499690155);
        }
    }

    /// <summary>
    /// Any shape other than Round, including out-of-range values, gets the same table entry that
    /// GlyphText returns for GlyphStyle.Square.
    /// </summary>
    internal static string ShapeGlyph(BorderShape shape)
    {
        if (shape == BorderShape.Round)
        {
            return StringTable2.GetString2(-1499902259);
        }
        return StringTable2.GetString2(-1499727792);
    }

    /// <summary>
    /// The Square key here is shared with ParseBorderShape, ParseCornerShape and ParseLineCap, so
    /// one string means Square in all four parsers.
    /// </summary>
    internal static GlyphStyle ParseGlyphStyle(string value)
    {
        if (value == StringTable2.GetString2(-1499661858)) return GlyphStyle.Default;
        if (value == StringTable2.GetString2(-1499961548)) return GlyphStyle.Check;
        if (value == StringTable2.GetString2(-1499558974)) return GlyphStyle.Circle;
        if (value == StringTable2.GetString2(-1499960546)) return GlyphStyle.Cross;
        if (value == StringTable2.GetString2(-1499546794)) return GlyphStyle.Diamond;
        if (value == StringTable2.GetString2(-1499947683)) return GlyphStyle.Square;
        if (value == StringTable2.GetString2(-1500402053)) return GlyphStyle.Star;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This accepts the same two keys as ParseCornerShape, and both enums number Square as 0 and
    /// Round as 1.
    /// </summary>
    internal static BorderShape ParseBorderShape(string value)
    {
        if (value == StringTable2.GetString2(-1499947683)) return BorderShape.Square;
        if (value == StringTable2.GetString2(-1499947615)) return BorderShape.Round;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Exit's key is also ParseScriptEventType's Exit entry. The same string therefore parses as
    /// ButtonAction.Exit (1) here and as ScriptEventType.Exit (5) there.
    /// </summary>
    internal static ButtonAction ParseButtonAction(string value)
    {
        if (value == StringTable2.GetString2(-1499529058)) return ButtonAction.Select;
        if (value == StringTable2.GetString2(-1499778884)) return ButtonAction.Exit;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// There are four modes and no fallback. default(FieldSelectionMode) is UserControl, which is
    /// also the first check.
    /// </summary>
    internal static FieldSelectionMode ParseFieldSelectionMode(string value)
    {
        if (value == StringTable2.GetString2(-1500402060)) return FieldSelectionMode.UserControl;
        if (value == StringTable2.GetString2(-1499697663)) return FieldSelectionMode.Always;
        if (value == StringTable2.GetString2(-1500402074)) return FieldSelectionMode.MultiSelect;
        if (value == StringTable2.GetString2(-1500402168)) return FieldSelectionMode.OnEntry;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The three keys appear only in this method, so editing their table entries affects no other
    /// parser here.
    /// </summary>
    internal static DataExchangeMode ParseDataExchangeMode(string value)
    {
        if (value == StringTable2.GetString2(-1500402170)) return DataExchangeMode.ExportAndImport;
        if (value == StringTable2.GetString2(-1500402132)) return DataExchangeMode.ExportOnly;
        if (value == StringTable2.GetString2(-1500402209)) return DataExchangeMode.ImportOnly;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This accepts exactly the keys ParseBorderShape accepts, and maps them to the same numbers.
    /// </summary>
    internal static CornerShape ParseCornerShape(string value)
    {
        if (value == StringTable2.GetString2(-1499947683)) return CornerShape.Square;
        if (value == StringTable2.GetString2(-1499947615)) return CornerShape.Round;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The nine checks follow declaration order, so a match on the k-th check yields value k-1. For
    /// example, the Embossed check is sixth and returns 5.
    /// </summary>
    internal static BorderStyle ParseBorderStyle(string value)
    {
        if (value == StringTable2.GetString2(-1499684260)) return BorderStyle.Solid;
        if (value == StringTable2.GetString2(-1500402226)) return BorderStyle.DashDot;
        if (value == StringTable2.GetString2(-1500402198)) return BorderStyle.DashDotDot;
        if (value == StringTable2.GetString2(-1499684191)) return BorderStyle.Dashed;
        if (value == StringTable2.GetString2(-1499684174)) return BorderStyle.Dotted;
        if (value == StringTable2.GetString2(-1499942157)) return BorderStyle.Embossed;
        if (value == StringTable2.GetString2(-1500402275)) return BorderStyle.Etched;
        if (value == StringTable2.GetString2(-1500402180)) return BorderStyle.Lowered;
        if (value == StringTable2.GetString2(-1500402296)) return BorderStyle.Raised;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This uses the same three keys as ParseToggleMode but compares with ==. Only an exact-case
    /// match succeeds here, while ParseToggleMode ignores case.
    /// </summary>
    internal static ScrollMode ParseScrollMode(string value)
    {
        if (value == StringTable2.GetString2(-1499684293)) return ScrollMode.Auto;
        if (value == StringTable2.GetString2(-1499697460)) return ScrollMode.Off;
        if (value == StringTable2.GetString2(-1499697466)) return ScrollMode.On;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Host is value 0, so default(HostTarget) is Host even though a None member exists.
    /// </summary>
    internal static HostTarget ParseHostTarget(string value)
    {
        if (value == StringTable2.GetString2(-1499930968)) return HostTarget.Host;
        if (value == StringTable2.GetString2(-1499675363)) return HostTarget.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Because this calls Equals on value itself, a null value throws NullReferenceException before
    /// the final ArgumentException is reached. Letter case is ignored, so an all-upper-case form of
    /// the TopLeft text still returns TopLeft.
    /// </summary>
    internal static AnchorPosition ParseAnchorPosition(string value)
    {
        if (value.Equals(StringTable2.GetString2(-1499864724), ignoreCase)) return AnchorPosition.TopLeft;
        if (value.Equals(StringTable2.GetString2(-1500402297), ignoreCase)) return AnchorPosition.BottomCenter;
        if (value.Equals(StringTable2.GetString2(-1499864821), ignoreCase)) return AnchorPosition.BottomLeft;
        if (value.Equals(StringTable2.GetString2(-1499864774), ignoreCase)) return AnchorPosition.BottomRight;
        if (value.Equals(StringTable2.GetString2(-1500402264), ignoreCase)) return AnchorPosition.MiddleCenter;
        if (value.Equals(StringTable2.GetString2(-1500402339), ignoreCase)) return AnchorPosition.MiddleLeft;
        if (value.Equals(StringTable2.GetString2(-1500402356), ignoreCase)) return AnchorPosition.MiddleRight;
        if (value.Equals(StringTable2.GetString2(-1500402306), ignoreCase)) return AnchorPosition.TopCenter;
        if (value.Equals(StringTable2.GetString2(-1499864806), ignoreCase)) return AnchorPosition.TopRight;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Square and Round use the shared shape keys. Butt has its own key, so among the shape-related
    /// parsers only this one accepts it.
    /// </summary>
    internal static LineCap ParseLineCap(string value)
    {
        if (value == StringTable2.GetString2(-1499947683)) return LineCap.Square;
        if (value == StringTable2.GetString2(-1499947413)) return LineCap.Butt;
        if (value == StringTable2.GetString2(-1499947615)) return LineCap.Round;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Twenty-seven names are tried in sequence with one table lookup each, so an unknown name
    /// costs 27 lookups before the exception. The check order matches the enum, so ValidationState,
    /// the last check, is 26.
    /// </summary>
    internal static ScriptEventType ParseScriptEventType(string value)
    {
        if (value == StringTable2.GetString2(-1499925982)) return ScriptEventType.Click;
        if (value == StringTable2.GetString2(-1499925961)) return ScriptEventType.Change;
        if (value == StringTable2.GetString2(-1500402410)) return ScriptEventType.DocClose;
        if (value == StringTable2.GetString2(-1500402425)) return ScriptEventType.DocReady;
        if (value == StringTable2.GetString2(-1500402322)) return ScriptEventType.Enter;
        if (value == StringTable2.GetString2(-1499778884)) return ScriptEventType.Exit;
        if (value == StringTable2.GetString2(-1499953769)) return ScriptEventType.Full;
        if (value == StringTable2.GetString2(-1500402448)) return ScriptEventType.IndexChange;
        if (value == StringTable2.GetString2(-1499883430)) return ScriptEventType.Initialize;
        if (value == StringTable2.GetString2(-1500402599)) return ScriptEventType.MouseDown;
        if (value == StringTable2.GetString2(-1500402540)) return ScriptEventType.MouseEnter;
        if (value == StringTable2.GetString2(-1500402615)) return ScriptEventType.MouseExit;
        if (value == StringTable2.GetString2(-1500402663)) return ScriptEventType.MouseUp;
        if (value == StringTable2.GetString2(-1500402462)) return ScriptEventType.PostExecute;
        if (value == StringTable2.GetString2(-1500402380)) return ScriptEventType.PostOpen;
        if (value == StringTable2.GetString2(-1500402567)) return ScriptEventType.PostPrint;
        if (value == StringTable2.GetString2(-1500402395)) return ScriptEventType.PostSave;
        if (value == StringTable2.GetString2(-1500402478)) return ScriptEventType.PostSign;
        if (value == StringTable2.GetString2(-1500402553)) return ScriptEventType.PostSubmit;
        if (value == StringTable2.GetString2(-1500402506)) return ScriptEventType.PreExecute;
        if (value == StringTable2.GetString2(-1500402665)) return ScriptEventType.PreOpen;
        if (value == StringTable2.GetString2(-1500402493)) return ScriptEventType.PrePrint;
        if (value == StringTable2.GetString2(-1500402683)) return ScriptEventType.PreSave;
        if (value == StringTable2.GetString2(-1500402637)) return ScriptEventType.PreSign;
        if (value == StringTable2.GetString2(-1500402583)) return ScriptEventType.PreSubmit;
        if (value == StringTable2.GetString2(-1500402406)) return ScriptEventType.Ready;
        if (value == StringTable2.GetString2(-1500402655)) return ScriptEventType.ValidationState;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// RefOnly is 0 and RefAndDescendents is 1. There is no fallback, so any other text throws.
    /// </summary>
    internal static ReferenceScope ParseReferenceScope(string value)
    {
        if (value == StringTable2.GetString2(-1500402729)) return ReferenceScope.RefOnly;
        if (value == StringTable2.GetString2(-1500402747)) return ReferenceScope.RefAndDescendents;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Open shares its key with ParseOpenState. The NonInteractive, Protected and ReadOnly keys are
    /// used only here.
    /// </summary>
    internal static DocumentAccess ParseDocumentAccess(string value)
    {
        if (value == StringTable2.GetString2(-1499932520)) return DocumentAccess.Open;
        if (value == StringTable2.GetString2(-1500402707)) return DocumentAccess.NonInteractive;
        if (value == StringTable2.GetString2(-1500402800)) return DocumentAccess.Protected;
        if (value == StringTable2.GetString2(-1499944615)) return DocumentAccess.ReadOnly;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// There are six values and no fallback. default(WritingMode) is Position, which is also the
    /// first check.
    /// </summary>
    internal static WritingMode ParseWritingMode(string value)
    {
        if (value == StringTable2.GetString2(-1499677776)) return WritingMode.Position;
        if (value == StringTable2.GetString2(-1499531591)) return WritingMode.Lr_tb;
        if (value == StringTable2.GetString2(-1499950858)) return WritingMode.Rl_tb;
        if (value == StringTable2.GetString2(-1499923391)) return WritingMode.Row;
        if (value == StringTable2.GetString2(-1499706599)) return WritingMode.Table;
        if (value == StringTable2.GetString2(-1499950878)) return WritingMode.Tb;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None is value 0 here, which is also default(KeyPairing), and it shares the common None key.
    /// </summary>
    internal static KeyPairing ParseKeyPairing(string value)
    {
        if (value == StringTable2.GetString2(-1499675363)) return KeyPairing.None;
        if (value == StringTable2.GetString2(-1500402816)) return KeyPairing.Pair;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// All shares its key with ParseFilterMode, where the same string yields FilterMode.All (1)
    /// instead of HighlightScope.All (0).
    /// </summary>
    internal static HighlightScope ParseHighlightScope(string value)
    {
        if (value == StringTable2.GetString2(-1499500030)) return HighlightScope.All;
        if (value == StringTable2.GetString2(-1499996710)) return HighlightScope.Word;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Normal shares its key with ParseFontWeight. In both enums Normal is 0, so an unset style or
    /// weight reads as Normal.
    /// </summary>
    internal static FontStyle2 ParseFontStyle(string value)
    {
        if (value == StringTable2.GetString2(-1499698818)) return FontStyle2.Normal;
        if (value == StringTable2.GetString2(-1499675916)) return FontStyle2.Italic;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Only the two table weights are accepted. Any other weight text throws rather than being
    /// rounded to Normal or Bold.
    /// </summary>
    internal static FontWeight ParseFontWeight(string value)
    {
        if (value == StringTable2.GetString2(-1499698818)) return FontWeight.Normal;
        if (value == StringTable2.GetString2(-1499675950)) return FontWeight.Bold;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Link is 0 and Embed is 1. Both keys are used only in this method.
    /// </summary>
    internal static ObjectRelationship ParseObjectRelationship(string value)
    {
        if (value == StringTable2.GetString2(-1499706242)) return ObjectRelationship.Link;
        if (value == StringTable2.GetString2(-1499927171)) return ObjectRelationship.Embed;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This accepts ContentArea and PageArea through the keys it shares with ParsePrintScope. It
    /// also accepts the common None key, which ParsePrintScope rejects.
    /// </summary>
    internal static BorderScope ParseBorderScope(string value)
    {
        if (value == StringTable2.GetString2(-1499675363)) return BorderScope.None;
        if (value == StringTable2.GetString2(-1500393167)) return BorderScope.ContentArea;
        if (value == StringTable2.GetString2(-1500402044)) return BorderScope.PageArea;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Include is checked first and has value 0, so default(FilterMode) is Include rather than All.
    /// </summary>
    internal static FilterMode ParseFilterMode(string value)
    {
        if (value == StringTable2.GetString2(-1500402755)) return FilterMode.Include;
        if (value == StringTable2.GetString2(-1499500030)) return FilterMode.All;
        if (value == StringTable2.GetString2(-1500402773)) return FilterMode.Exclude;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This ignores case like the other ignoreCase parsers. Its failure message is a fixed table
    /// string rather than the input, so the rejected value is not carried in the exception.
    /// </summary>
    internal static ToggleMode ParseToggleMode(string value)
    {
        if (value.Equals(StringTable2.GetString2(-1499684293), ignoreCase)) return ToggleMode.Auto;
        if (value.Equals(StringTable2.GetString2(-1499697460), ignoreCase)) return ToggleMode.Off;
        if (value.Equals(StringTable2.GetString2(-1499697466), ignoreCase)) return ToggleMode.On;
        throw new ArgumentException(StringTable2.GetString2(-1499687130));
    }

    /// <summary>
    /// Any shares its key with ParsePageParity and ParsePageOccurrence, and in all three enums Any
    /// is 0.
    /// </summary>
    internal static BlankCheck ParseBlankCheck(string value)
    {
        if (value == StringTable2.GetString2(-1499712519)) return BlankCheck.Any;
        if (value == StringTable2.GetString2(-1499571758)) return BlankCheck.Blank;
        if (value == StringTable2.GetString2(-1500402855)) return BlankCheck.NotBlank;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Even's key is also ParsePageSide's Even key, where it maps to PageSide.Even (0) instead of
    /// PageParity.Even (1).
    /// </summary>
    internal static PageParity ParsePageParity(string value)
    {
        if (value == StringTable2.GetString2(-1499712519)) return PageParity.Any;
        if (value == StringTable2.GetString2(-1499686783)) return PageParity.Even;
        if (value == StringTable2.GetString2(-1499686761)) return PageParity.Odd;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// First shares its key with ParseNavigationDirection. The Last, Only and Rest keys are used
    /// only in this method.
    /// </summary>
    internal static PageOccurrence ParsePageOccurrence(string value)
    {
        if (value == StringTable2.GetString2(-1499712519)) return PageOccurrence.Any;
        if (value == StringTable2.GetString2(-1499680020)) return PageOccurrence.First;
        if (value == StringTable2.GetString2(-1499710443)) return PageOccurrence.Last;
        if (value == StringTable2.GetString2(-1499858181)) return PageOccurrence.Only;
        if (value == StringTable2.GetString2(-1499680104)) return PageOccurrence.Rest;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// All three keys are used only in this method, and default(PrintOrder) is OrderedOccurrence.
    /// </summary>
    internal static PrintOrder ParsePrintOrder(string value)
    {
        if (value == StringTable2.GetString2(-1500402858)) return PrintOrder.OrderedOccurrence;
        if (value == StringTable2.GetString2(-1500402818)) return PrintOrder.DuplexPaginated;
        if (value == StringTable2.GetString2(-1500402844)) return PrintOrder.SimplexPaginated;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Left and Right share keys with the case-sensitive ParsePageSide and ParseEdgePosition, but
    /// here letter case is ignored. Like ParseToggleMode, it throws a fixed table message instead
    /// of the input.
    /// </summary>
    internal static TextAlignment ParseTextAlignment(string value)
    {
        if (value.Equals(StringTable2.GetString2(-1499677489), ignoreCase)) return TextAlignment.Left;
        if (value.Equals(StringTable2.GetString2(-1499688346), ignoreCase)) return TextAlignment.Center;
        if (value.Equals(StringTable2.GetString2(-1499668906), ignoreCase)) return TextAlignment.Justify;
        if (value.Equals(StringTable2.GetString2(-1500125377), ignoreCase)) return TextAlignment.JustifyAll;
        if (value.Equals(StringTable2.GetString2(-1500125394), ignoreCase)) return TextAlignment.Radix;
        if (value.Equals(StringTable2.GetString2(-1499687541), ignoreCase)) return TextAlignment.Right;
        throw new ArgumentException(StringTable2.GetString2(-1499687130));
    }

    /// <summary>
    /// This ignores case and, unlike ParseTextAlignment, reports the rejected value in the
    /// exception.
    /// </summary>
    internal static VerticalAlignment2 ParseVerticalAlignment(string value)
    {
        if (value.Equals(StringTable2.GetString2(-1499675714), ignoreCase)) return VerticalAlignment2.Top;
        if (value.Equals(StringTable2.GetString2(-1499687524), ignoreCase)) return VerticalAlignment2.Bottom;
        if (value.Equals(StringTable2.GetString2(-1499709691), ignoreCase)) return VerticalAlignment2.Middle;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The six checks follow declaration order, so Horizontal, the last, has value 5.
    /// </summary>
    internal static HatchPattern ParseHatchPattern(string value)
    {
        if (value == StringTable2.GetString2(-1500402931)) return HatchPattern.CrossHatch;
        if (value == StringTable2.GetString2(-1500402884)) return HatchPattern.CrossDiagonal;
        if (value == StringTable2.GetString2(-1500402912)) return HatchPattern.DiagonalLeft;
        if (value == StringTable2.GetString2(-1500402987)) return HatchPattern.DiagonalRight;
        if (value == StringTable2.GetString2(-1499706667)) return HatchPattern.Vertical;
        if (value == StringTable2.GetString2(-1499706686)) return HatchPattern.Horizontal;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// ToEdge is 0 and ToCenter is 1. Any other text, including a different letter case, throws.
    /// </summary>
    internal static ZoomAnchor ParseZoomAnchor(string value)
    {
        if (value == StringTable2.GetString2(-1500402951)) return ZoomAnchor.ToEdge;
        if (value == StringTable2.GetString2(-1500402956)) return ZoomAnchor.ToCenter;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Sign, Clear and Verify keys are each used only here, so these actions share no table
    /// entries with other parsers.
    /// </summary>
    internal static SignatureAction ParseSignatureAction(string value)
    {
        if (value == StringTable2.GetString2(-1500402971)) return SignatureAction.Sign;
        if (value == StringTable2.GetString2(-1499687197)) return SignatureAction.Clear;
        if (value == StringTable2.GetString2(-1500403042)) return SignatureAction.Verify;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Manual is checked first and has value 0, so default(LayoutMode) is Manual, while the shared
    /// Auto key yields 1.
    /// </summary>
    internal static LayoutMode ParseLayoutMode(string value)
    {
        if (value == StringTable2.GetString2(-1499959549)) return LayoutMode.Manual;
        if (value == StringTable2.GetString2(-1499684293)) return LayoutMode.Auto;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Name shares its key with ParseTextElementKind, where it yields TextElementKind.Name (2)
    /// instead of NameSource.Name (0).
    /// </summary>
    internal static NameSource ParseNameSource(string value)
    {
        if (value == StringTable2.GetString2(-1499673030)) return NameSource.Name;
        if (value == StringTable2.GetString2(-1499675363)) return NameSource.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Ordered is 0, Choice 1 and Unordered 2. There is no fallback.
    /// </summary>
    internal static ListType ParseListType(string value)
    {
        if (value == StringTable2.GetString2(-1500403059)) return ListType.Ordered;
        if (value == StringTable2.GetString2(-1500403013)) return ListType.Choice;
        if (value == StringTable2.GetString2(-1500403018)) return ListType.Unordered;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The six formats are compared case-sensitively, so a value that equals a table entry except
    /// for letter case throws.
    /// </summary>
    internal static SubmitFormat ParseSubmitFormat(string value)
    {
        if (value == StringTable2.GetString2(-1500074170)) return SubmitFormat.Xdp;
        if (value == StringTable2.GetString2(-1500403034)) return SubmitFormat.Formdata;
        if (value == StringTable2.GetString2(-1499673785)) return SubmitFormat.Pdf;
        if (value == StringTable2.GetString2(-1500403113)) return SubmitFormat.Urlencoded;
        if (value == StringTable2.GetString2(-1500403130)) return SubmitFormat.Xfd;
        if (value == StringTable2.GetString2(-1499690059)) return SubmitFormat.Xml;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Left and Right reuse the keys of ParsePageSide, ParseEdgePosition and ParseTextAlignment,
    /// and First reuses ParsePageOccurrence's key. Here all are compared case-sensitively.
    /// </summary>
    internal static NavigationDirection ParseNavigationDirection(string value)
    {
        if (value == StringTable2.GetString2(-1499706299)) return NavigationDirection.Next;
        if (value == StringTable2.GetString2(-1499960130)) return NavigationDirection.Back;
        if (value == StringTable2.GetString2(-1500403088)) return NavigationDirection.Down;
        if (value == StringTable2.GetString2(-1499680020)) return NavigationDirection.First;
        if (value == StringTable2.GetString2(-1499677489)) return NavigationDirection.Left;
        if (value == StringTable2.GetString2(-1499687541)) return NavigationDirection.Right;
        if (value == StringTable2.GetString2(-1500403091)) return NavigationDirection.Up;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Warning is checked first, matching its declared value 0, which differs from its position in
    /// ValidationAction.
    /// </summary>
    internal static AlertLevel ParseAlertLevel(string value)
    {
        if (value == StringTable2.GetString2(-1500402099)) return AlertLevel.Warning;
        if (value == StringTable2.GetString2(-1499943887)) return AlertLevel.Disabled;
        if (value == StringTable2.GetString2(-1499528713)) return AlertLevel.Error;
        throw new ArgumentException(value);
    }

    internal static ArgumentRequirement ParseArgumentRequirement(string value)
    {
        if (value == StringTable2.GetString2(-1499857254)) return ArgumentRequirement.Optional;
        if (value == StringTable2.GetString2(-1499857171)) return ArgumentRequirement.Required;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None is 0 and uses the common None key. The Base64 and Package keys are used only here.
    /// </summary>
    internal static EncodingType ParseEncodingType(string value)
    {
        if (value == StringTable2.GetString2(-1499675363)) return EncodingType.None;
        if (value == StringTable2.GetString2(-1499516511)) return EncodingType.Base64;
        if (value == StringTable2.GetString2(-1499703749)) return EncodingType.Package;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Import is 0 and Remerge is 1. Any other operation text throws.
    /// </summary>
    internal static DataOperation ParseDataOperation(string value)
    {
        if (value == StringTable2.GetString2(-1499858275)) return DataOperation.Import;
        if (value == StringTable2.GetString2(-1500403100)) return DataOperation.Remerge;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Both is declared between Client and Server, so the values are Client 0, Both 1 and Server 2.
    /// </summary>
    internal static ExecutionSide ParseExecutionSide(string value)
    {
        if (value == StringTable2.GetString2(-1500403182)) return ExecutionSide.Client;
        if (value == StringTable2.GetString2(-1499949505)) return ExecutionSide.Both;
        if (value == StringTable2.GetString2(-1500403199)) return ExecutionSide.Server;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None is 3 here, not 0, so default(ScalingMode) is Fit.
    /// </summary>
    internal static ScalingMode ParseScalingMode(string value)
    {
        if (value == StringTable2.GetString2(-1500403140)) return ScalingMode.Fit;
        if (value == StringTable2.GetString2(-1500403146)) return ScalingMode.Actual;
        if (value == StringTable2.GetString2(-1499677488)) return ScalingMode.Height;
        if (value == StringTable2.GetString2(-1499675363)) return ScalingMode.None;
        if (value == StringTable2.GetString2(-1499677952)) return ScalingMode.Width;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Both keys are used only here, and default(ElementRole) is Filler.
    /// </summary>
    internal static ElementRole ParseElementRole(string value)
    {
        if (value == StringTable2.GetString2(-1500403163)) return ElementRole.Filler;
        if (value == StringTable2.GetString2(-1500511952)) return ElementRole.Author;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Portrait is 0, so default(PageOrientation) is Portrait.
    /// </summary>
    internal static PageOrientation ParsePageOrientation(string value)
    {
        if (value == StringTable2.GetString2(-1499942305)) return PageOrientation.Portrait;
        if (value == StringTable2.GetString2(-1499942324)) return PageOrientation.Landscape;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Custom is 0, Caption 1, Name 2 and ToolTip 3. Name's key is the one ParseNameSource also
    /// reads.
    /// </summary>
    internal static TextElementKind ParseTextElementKind(string value)
    {
        if (value == StringTable2.GetString2(-1499838775)) return TextElementKind.Custom;
        if (value == StringTable2.GetString2(-1499922967)) return TextElementKind.Caption;
        if (value == StringTable2.GetString2(-1499673030)) return TextElementKind.Name;
        if (value == StringTable2.GetString2(-1500403248)) return TextElementKind.ToolTip;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// This ignores case and reports the rejected value. Its four keys are used only here.
    /// </summary>
    internal static FlowDirection ParseFlowDirection(string value)
    {
        if (value.Equals(StringTable2.GetString2(-1500403250), ignoreCase)) return FlowDirection.ToRight;
        if (value.Equals(StringTable2.GetString2(-1500403204), ignoreCase)) return FlowDirection.ToBottom;
        if (value.Equals(StringTable2.GetString2(-1500403219), ignoreCase)) return FlowDirection.ToLeft;
        if (value.Equals(StringTable2.GetString2(-1500403304), ignoreCase)) return FlowDirection.ToTop;
        throw new ArgumentException(value);
    }

    internal enum BorderShape
    {
        Square,
        Round
    }

    internal enum WritingMode
    {
        Position,
        Lr_tb,
        Rl_tb,
        Row,
        Table,
        Tb
    }

    internal enum CompressionMethod
    {
        None,
        FlateCompress
    }

    internal enum PrintScope
    {
        Auto,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd
    }

    internal enum PostalSymbology
    {
        UsCarrier,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol
    }

    internal enum ScalingMode
    {
        Fit,
        Actual,
        Height,
        None,
        Width
    }

    /// <summary>
    /// The member names begin with an underscore because a C# identifier cannot start with a digit.
    /// </summary>
    internal enum CheckDigitScheme
    {
        None,
        _1mod10,
        _1mod10_1mod11,
        _2mod10,
        Auto
    }

    /// <summary>
    /// The values follow the parser's order, not a geometric one: Left 0, Bottom 1, Inline 2, Right
    /// 3, Top 4.
    /// </summary>
    internal enum EdgePosition
    {
        Left,
        Bottom,
        Inline,
        Right,
        Top
    }

    internal enum PageOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Other (4) is the value ParseFieldVisibility returns for any text it does not recognise.
    /// </summary>
    internal enum FieldVisibility
    {
        Visible,
        Hidden,
        Inactive,
        Invisible,
        Other
    }

    internal enum SignatureAction
    {
        Sign,
        Clear,
        Verify
    }

    internal enum FontStyle2
    {
        Normal,
        Italic
    }

    internal enum BorderScope
    {
        None,
        ContentArea,
        PageArea
    }

    internal enum NameSource
    {
        Name,
        None
    }

    internal enum HighlightStyle
    {
        Inverted,
        None,
        Outline,
        Push
    }

    internal enum EncodingType
    {
        None,
        Base64,
        Package
    }

    internal enum BlankCheck
    {
        Any,
        Blank,
        NotBlank
    }

    internal enum PrintOrder
    {
        OrderedOccurrence,
        DuplexPaginated,
        SimplexPaginated
    }

    internal enum FontWeight
    {
        Normal,
        Bold
    }

    internal enum LabelPlacement
    {
        Below,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None
    }

    internal enum ReferenceScope
    {
        RefOnly,
        RefAndDescendents
    }

    internal enum LayoutMode
    {
        Manual,
        Auto
    }

    internal enum ValidationAction
    {
        Disabled,
        Error,
        Ignore,
        Warning
    }

    internal enum FieldSelectionMode
    {
        UserControl,
        Always,
        MultiSelect,
        OnEntry
    }

    internal enum ScriptEventType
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
        ValidationState
    }

    internal enum VerticalAlignment2
    {
        Top,
        Bottom,
        Middle,
        Default
    }

    internal enum LineCap
    {
        Square,
        Butt,
        Round
    }

    internal enum GlyphStyle
    {
        Default,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star
    }

    internal enum ArgumentRequirement
    {
        Optional,
        Required
    }

    internal enum ButtonAction
    {
        Select,
        Exit
    }

    internal enum ObjectRelationship
    {
        Link,
        Embed
    }

    internal enum ExecutionSide
    {
        Client,
        Both,
        Server
    }

    internal enum KeyPairing
    {
        None,
        Pair
    }

    internal enum ScriptRunPolicy
    {
        Once,
        DataRef,
        Global,
        None
    }

    internal enum PageParity
    {
        Any,
        Even,
        Odd
    }

    internal enum CornerShape
    {
        Square,
        Round
    }

    internal enum PageOccurrence
    {
        Any,
        First,
        Last,
        Only,
        Rest
    }

    internal enum HighlightScope
    {
        All,
        Word
    }

    internal enum ScrollMode
    {
        Auto,
        Off,
        On
    }

    internal enum HostTarget
    {
        Host,
        None
    }

    internal enum DataOperation
    {
        Import,
        Remerge
    }

    internal enum FieldRequirement
    {
        Optional,
        Required
    }

    /// <summary>
    /// There is no Odd member, so ParsePageSide rejects the string that ParsePageParity maps to
    /// Odd.
    /// </summary>
    internal enum PageSide
    {
        Even,
        Left,
        Right
    }

    internal enum OpenState
    {
        Close,
        Open
    }

    internal enum BorderStyle
    {
        Solid,
        DashDot,
        DashDotDot,
        Dashed,
        Dotted,
        Embossed,
        Etched,
        Lowered,
        Raised
    }

    internal enum TextAlignment
    {
        Left,
        Center,
        Justify,
        JustifyAll,
        Radix,
        Right,
        Default
    }

    internal enum ListType
    {
        Ordered,
        Choice,
        Unordered
    }

    internal enum ZoomAnchor
    {
        ToEdge,
        ToCenter
    }

    internal enum TextElementKind
    {
        Custom,
        Caption,
        Name,
        ToolTip
    }

    internal enum AlertLevel
    {
        Warning,
        Disabled,
        Error
    }

    /// <summary>
    /// The values are not in grid order: TopLeft is 0 but TopCenter is 7 and TopRight is 8, so
    /// arithmetic on the values does not give a row or column.
    /// </summary>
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
        TopRight
    }

    internal enum NavigationDirection
    {
        Next,
        Back,
        Down,
        First,
        Left,
        Right,
        Up
    }

    internal enum ToggleMode
    {
        Auto,
        Off,
        On
    }

    internal enum DataExchangeMode
    {
        ExportAndImport,
        ExportOnly,
        ImportOnly
    }

    internal enum HatchPattern
    {
        CrossHatch,
        CrossDiagonal,
        DiagonalLeft,
        DiagonalRight,
        Vertical,
        Horizontal
    }

    internal enum ElementRole
    {
        Filler,
        Author
    }

    internal enum FilterMode
    {
        Include,
        All,
        Exclude
    }

    internal enum SubmitFormat
    {
        Xdp,
        Formdata,
        Pdf,
        Urlencoded,
        Xfd,
        Xml
    }

    internal enum DocumentAccess
    {
        Open,
        NonInteractive,
        Protected,
        ReadOnly
    }

    /// <summary>
    /// The members are declared in the order right, bottom, left, top, so values two apart are
    /// opposite directions: ToRight 0 and ToLeft 2, ToBottom 1 and ToTop 3.
    /// </summary>
    internal enum FlowDirection
    {
        ToRight,
        ToBottom,
        ToLeft,
        ToTop
    }
}
