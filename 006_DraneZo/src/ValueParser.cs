/*
 * Turns text values into the enums declared at the end of the class, and turns two of those enums
 * back into text. Each Parse method fetches candidate strings from StringTable5.Lookup by fixed
 * integer key and compares the input against them one at a time. It returns the enum member of the
 * first match and otherwise throws ArgumentException; ParseVisibilityState is the one parser that
 * falls back to a member instead. Most comparisons use the string equality operator, which is
 * ordinal and case-sensitive, and five parsers use the case-insensitive comparison held in cmp.
 * The class holds no mutable state, so its methods can be called in any order.
 */
using System;

/// <summary>
/// Every method is static and every other member is a nested enum, so callers write
/// ValueParser.ParseX and ValueParser.EnumName without creating an instance.
/// </summary>
internal sealed class ValueParser
{
    /// <summary>
    /// A culture-invariant comparison that ignores letter case, used only by ParseAnchorPosition,
    /// ParseAutoToggle, ParseTextAlignment, ParseVerticalAlignment and ParseToward. Those five call
    /// value.Equals, so a null input raises NullReferenceException there. The == based parsers
    /// compare a null input without dereferencing it.
    /// </summary>
    private const StringComparison cmp = StringComparison.InvariantCultureIgnoreCase;

    #region To enum

    /// <summary>
    /// Maps the input to Even, Left or Right by exact, case-sensitive equality. The Even key is
    /// shared with ParsePageParity, and the Left and Right keys with ParseItemPlacement,
    /// ParseTextAlignment and ParseNavigationDirection, so the table entry behind one key affects
    /// all of those parsers at once.
    /// </summary>
    internal static PageSide ParsePageSide(string value)
    {
        if (value == StringTable5.Lookup(-844729480))
        {
            return PageSide.Even;
        }
        else if (value == StringTable5.Lookup(-844736838))
        {
            return PageSide.Left;
        }
        else if (value == StringTable5.Lookup(-844726658))
        {
            return PageSide.Right;
        }
        else
        {
            // The single-argument ArgumentException constructor takes a message, so the rejected
            // input text itself becomes the message rather than a parameter name; most parsers
            // below follow this pattern.
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The None key here is the same one that ten other parsers map to their own None member:
    /// compression, caption, script scope, button style, host access, pair mode, page scope, field
    /// name, encoding and scaling. The Auto key is shared with the page area, toggle, auto toggle
    /// and recalculation parsers.
    /// </summary>
    internal static CheckDigitScheme ParseCheckDigitScheme(string value)
    {
        if (value == StringTable5.Lookup(-844747028))
        {
            return CheckDigitScheme.None;
        }
        else if (value == StringTable5.Lookup(-844424668))
        {
            return CheckDigitScheme.Mod10Check;
        }
        else if (value == StringTable5.Lookup(-844424649))
        {
            return CheckDigitScheme.Mod10Mod11;
        }
        else if (value == StringTable5.Lookup(-844424509))
        {
            return CheckDigitScheme.Mod10Double;
        }
        else if (value == StringTable5.Lookup(-844740210))
        {
            return CheckDigitScheme.Auto;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Accepts exactly two texts. The None key matches the one used by ParseCheckDigitScheme, so
    /// the same input yields the None member of both enums.
    /// </summary>
    internal static CompressionType2 ParseCompressionType(string value)
    {
        if (value == StringTable5.Lookup(-844747028))
        {
            return CompressionType2.None;
        }
        else if (value == StringTable5.Lookup(-844424490))
        {
            return CompressionType2.FlateCompress;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The keys are tested in the order Below, Above, AboveEmbedded, BelowEmbedded, None, and each
    /// branch uses a distinct key. Order would only matter if two keys ever resolved to the same
    /// text, in which case the earlier branch wins.
    /// </summary>
    internal static CaptionPosition ParseCaptionPosition(string value)
    {
        if (value == StringTable5.Lookup(-844991746))
        {
            return CaptionPosition.Below;
        }
        else if (value == StringTable5.Lookup(-844991870))
        {
            return CaptionPosition.Above;
        }
        else if (value == StringTable5.Lookup(-844424478))
        {
            return CaptionPosition.AboveEmbedded;
        }
        else if (value == StringTable5.Lookup(-844424450))
        {
            return CaptionPosition.BelowEmbedded;
        }
        else if (value == StringTable5.Lookup(-844747028))
        {
            return CaptionPosition.None;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// All four keys are used by no other method in this class, so changing how postal carriers
    /// parse affects nothing else here.
    /// </summary>
    internal static PostalCarrierType ParsePostalCarrierType(string value)
    {
        if (value == StringTable5.Lookup(-844424566))
        {
            return PostalCarrierType.UsCarrier;
        }
        else if (value == StringTable5.Lookup(-844424550))
        {
            return PostalCarrierType.InternationalCarrier;
        }
        else if (value == StringTable5.Lookup(-844424513))
        {
            return PostalCarrierType.SecureSymbol;
        }
        else if (value == StringTable5.Lookup(-844424372))
        {
            return PostalCarrierType.StandardSymbol;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// None is the last member of ScriptExecutionScope, with value 3, so
    /// default(ScriptExecutionScope) is Once, not None. An explicit parse of the shared None key
    /// yields 3.
    /// </summary>
    internal static ScriptExecutionScope ParseScriptExecutionScope(string value)
    {
        if (value == StringTable5.Lookup(-844989745))
        {
            return ScriptExecutionScope.Once;
        }
        else if (value == StringTable5.Lookup(-844293014))
        {
            return ScriptExecutionScope.DataRef;
        }
        else if (value == StringTable5.Lookup(-845023748))
        {
            return ScriptExecutionScope.Global;
        }
        else if (value == StringTable5.Lookup(-844747028))
        {
            return ScriptExecutionScope.None;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Close is member 0 and Open member 1. The Open key is the same one ParseFieldAccess maps to
    /// FieldAccess.Open.
    /// </summary>
    internal static OpenCloseState ParseOpenCloseState(string value)
    {
        if (value == StringTable5.Lookup(-844424345))
        {
            return OpenCloseState.Close;
        }
        else if (value == StringTable5.Lookup(-845008034))
        {
            return OpenCloseState.Open;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// This is the only parser in the class that never throws. Any text that matches none of the
    /// four keys, including null or a differently-cased spelling, becomes VisibilityState.Other, so
    /// the caller cannot tell a typo from a genuinely different value.
    /// </summary>
    internal static VisibilityState ParseVisibilityState(string value)
    {
        if (value == StringTable5.Lookup(-844885092))
        {
            return VisibilityState.Visible;
        }
        else if (value == StringTable5.Lookup(-844716053))
        {
            return VisibilityState.Hidden;
        }
        else if (value == StringTable5.Lookup(-844424341))
        {
            return VisibilityState.Inactive;
        }
        else if (value == StringTable5.Lookup(-844189027))
        {
            return VisibilityState.Invisible;
        }
        else
        {
            return VisibilityState.Other;
        }
    }

    /// <summary>
    /// Shares its ContentArea and PageArea keys with ParsePageScope and its Auto key with several
    /// other parsers. The PageEven and PageOdd keys are distinct from the Even and Odd keys used by
    /// ParsePageSide and ParsePageParity.
    /// </summary>
    internal static PageAreaMode ParsePageAreaMode(string value)
    {
        if (value == StringTable5.Lookup(-844740210))
        {
            return PageAreaMode.Auto;
        }
        else if (value == StringTable5.Lookup(-844425072))
        {
            return PageAreaMode.ContentArea;
        }
        else if (value == StringTable5.Lookup(-844424324))
        {
            return PageAreaMode.PageArea;
        }
        else if (value == StringTable5.Lookup(-844424435))
        {
            return PageAreaMode.PageEven;
        }
        else if (value == StringTable5.Lookup(-844424418))
        {
            return PageAreaMode.PageOdd;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Inverted is declared first, so default(ButtonStyle) is Inverted (0) and None is 1. A parse
    /// of the shared None key therefore yields 1, not 0.
    /// </summary>
    internal static ButtonStyle ParseButtonStyle(string value)
    {
        if (value == StringTable5.Lookup(-844424953))
        {
            return ButtonStyle.Inverted;
        }
        else if (value == StringTable5.Lookup(-844747028))
        {
            return ButtonStyle.None;
        }
        else if (value == StringTable5.Lookup(-844723157))
        {
            return ButtonStyle.Outline;
        }
        else if (value == StringTable5.Lookup(-844424416))
        {
            return ButtonStyle.Push;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Three of the four keys (Disabled, Error, Warning) are the same ones ParseErrorSeverity
    /// accepts. The Ignore key is accepted only here, so the same text can succeed here and throw
    /// there.
    /// </summary>
    internal static ValidationLevel ParseValidationLevel(string value)
    {
        if (value == StringTable5.Lookup(-845002871))
        {
            return ValidationLevel.Disabled;
        }
        else if (value == StringTable5.Lookup(-844764758))
        {
            return ValidationLevel.Error;
        }
        else if (value == StringTable5.Lookup(-844702106))
        {
            return ValidationLevel.Ignore;
        }
        else if (value == StringTable5.Lookup(-844424395))
        {
            return ValidationLevel.Warning;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Top and Bottom keys are shared with ParseVerticalAlignment. They are compared with ==
    /// here and with cmp there, so an input that differs only in letter case is accepted by
    /// ParseVerticalAlignment but throws here.
    /// </summary>
    internal static ItemPlacement ParseItemPlacement(string value)
    {
        if (value == StringTable5.Lookup(-844736838))
        {
            return ItemPlacement.Left;
        }
        else if (value == StringTable5.Lookup(-844726677))
        {
            return ItemPlacement.Bottom;
        }
        else if (value == StringTable5.Lookup(-844748546))
        {
            return ItemPlacement.Inline;
        }
        else if (value == StringTable5.Lookup(-844726658))
        {
            return ItemPlacement.Right;
        }
        else if (value == StringTable5.Lookup(-844748791))
        {
            return ItemPlacement.Top;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Uses the same two keys as ParseRequirementKind, and both enums put Optional at 0 and
    /// Required at 1. The same input therefore gives equal numeric results from either parser.
    /// </summary>
    internal static FieldRequirement ParseFieldRequirement(string value)
    {
        if (value == StringTable5.Lookup(-844950042))
        {
            return FieldRequirement.Optional;
        }
        else if (value == StringTable5.Lookup(-844950059))
        {
            return FieldRequirement.Required;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Maps each member to table text. Default and any value outside the declared members, for
    /// example (MarkerShape)99, both return the text for the first key. These keys differ from the
    /// ones ParseMarkerShape compares against, so nothing in this class guarantees that ToText
    /// output parses back.
    /// </summary>
    internal static string ToText(MarkerShape value)
    {
        switch (value)
        {
            case MarkerShape.Default:
                return StringTable5.Lookup(-844734412);
            case MarkerShape.Check:
                return StringTable5.Lookup(-844177338);
            case MarkerShape.Circle:
                return StringTable5.Lookup(-844189628);
            case MarkerShape.Cross:
                return StringTable5.Lookup(-844177334);
            case MarkerShape.Diamond:
                return StringTable5.Lookup(-844184616);
            case MarkerShape.Square:
                // Square returns the same key that ToText(BorderCornerStyle2) returns for its
                // non-Round case.
                return StringTable5.Lookup(-845079303);
            case MarkerShape.Star:
                return StringTable5.Lookup(-844177314);
            default:
                return StringTable5.Lookup(-844734412);
        }
    }

    /// <summary>
    /// Only Round is tested. Square and any other numeric value fall to the second key, so
    /// (BorderCornerStyle2)5 yields the same text as Square.
    /// </summary>
    internal static string ToText(BorderCornerStyle2 value) =>
        value == BorderCornerStyle2.Round
            ? StringTable5.Lookup(-844913367)
            : StringTable5.Lookup(-845079303);

    /// <summary>
    /// Tests seven keys in enum declaration order, Default through Star. The Square key is the one
    /// ParseBoxCornerStyle, ParseBoxCornerStyleRound and ParseLineCapStyle also map to their Square
    /// members.
    /// </summary>
    internal static MarkerShape ParseMarkerShape(string value)
    {
        if (value == StringTable5.Lookup(-844754321))
        {
            return MarkerShape.Default;
        }
        else if (value == StringTable5.Lookup(-844985000))
        {
            return MarkerShape.Check;
        }
        else if (value == StringTable5.Lookup(-844863555))
        {
            return MarkerShape.Circle;
        }
        else if (value == StringTable5.Lookup(-844988226))
        {
            return MarkerShape.Cross;
        }
        else if (value == StringTable5.Lookup(-844869591))
        {
            return MarkerShape.Diamond;
        }
        else if (value == StringTable5.Lookup(-844990735))
        {
            return MarkerShape.Square;
        }
        else if (value == StringTable5.Lookup(-844424249))
        {
            return MarkerShape.Star;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Returns BorderCornerStyle2 members and uses the same two keys as ParseBoxCornerStyleRound.
    /// Both enums number Square 0 and Round 1, so a numeric cast between the two results keeps its
    /// meaning.
    /// </summary>
    internal static BorderCornerStyle2 ParseBoxCornerStyle(string value)
    {
        if (value == StringTable5.Lookup(-844990735))
        {
            return BorderCornerStyle2.Square;
        }
        else if (value == StringTable5.Lookup(-844990739))
        {
            return BorderCornerStyle2.Round;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Exit key is also mapped by ParseActionEvent, to ScriptEventKind.Exit.
    /// </summary>
    internal static SelectExit ParseSelectExit(string value)
    {
        if (value == StringTable5.Lookup(-844764351))
        {
            return SelectExit.Select;
        }
        else if (value == StringTable5.Lookup(-845028018))
        {
            return SelectExit.Exit;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Returns ChoiceDisplayMode from four distinct keys using ordinal comparison. UserControl is
    /// member 0, so it is also what an unassigned ChoiceDisplayMode reads as.
    /// </summary>
    internal static ChoiceDisplayMode ParseUserControlMode(string value)
    {
        if (value == StringTable5.Lookup(-844424244))
        {
            return ChoiceDisplayMode.UserControl;
        }
        else if (value == StringTable5.Lookup(-844724744))
        {
            return ChoiceDisplayMode.Always;
        }
        else if (value == StringTable5.Lookup(-844424230))
        {
            return ChoiceDisplayMode.MultiSelect;
        }
        else if (value == StringTable5.Lookup(-844424216))
        {
            return ChoiceDisplayMode.OnEntry;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Three mutually exclusive modes. ExportAndImport is member 0, so an unset DataExchangeMode
    /// field reads as ExportAndImport.
    /// </summary>
    internal static DataExchangeMode ParseDataExchangeMode(string value)
    {
        if (value == StringTable5.Lookup(-844424198))
        {
            return DataExchangeMode.ExportAndImport;
        }
        else if (value == StringTable5.Lookup(-844424300))
        {
            return DataExchangeMode.ExportOnly;
        }
        else if (value == StringTable5.Lookup(-844424285))
        {
            return DataExchangeMode.ImportOnly;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Has the same keys and the same branch order as ParseBoxCornerStyle but returns the separate
    /// BoxCornerStyle enum, so a change to the accepted text should be made in both.
    /// </summary>
    internal static BoxCornerStyle ParseBoxCornerStyleRound(string value)
    {
        if (value == StringTable5.Lookup(-844990735))
        {
            return BoxCornerStyle.Square;
        }
        else if (value == StringTable5.Lookup(-844990739))
        {
            return BoxCornerStyle.Round;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Nine styles, with Solid tested first. Equality is exact, not a prefix test, so DashDot and
    /// DashDotDot can never be confused even if one text begins with the other.
    /// </summary>
    internal static BorderStyle2 ParseBorderStyle(string value)
    {
        if (value == StringTable5.Lookup(-844740309))
        {
            return BorderStyle2.Solid;
        }
        else if (value == StringTable5.Lookup(-844424270))
        {
            return BorderStyle2.DashDot;
        }
        else if (value == StringTable5.Lookup(-844422058))
        {
            return BorderStyle2.DashDotDot;
        }
        else if (value == StringTable5.Lookup(-844740328))
        {
            return BorderStyle2.Dashed;
        }
        else if (value == StringTable5.Lookup(-844740331))
        {
            return BorderStyle2.Dotted;
        }
        else if (value == StringTable5.Lookup(-844998359))
        {
            return BorderStyle2.Embossed;
        }
        else if (value == StringTable5.Lookup(-844422043))
        {
            return BorderStyle2.Etched;
        }
        else if (value == StringTable5.Lookup(-844422076))
        {
            return BorderStyle2.Lowered;
        }
        else if (value == StringTable5.Lookup(-844422040))
        {
            return BorderStyle2.Raised;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Uses the same three keys as ParseAutoToggle, but compares with == here and with cmp there.
    /// This parser reports the rejected input in its exception, while ParseAutoToggle reports fixed
    /// table text. Both enums number Auto 0, Off 1, On 2.
    /// </summary>
    internal static ToggleState ParseToggleState(string value)
    {
        if (value == StringTable5.Lookup(-844740210))
        {
            return ToggleState.Auto;
        }
        else if (value == StringTable5.Lookup(-844725061))
        {
            return ToggleState.Off;
        }
        else if (value == StringTable5.Lookup(-844724927))
        {
            return ToggleState.On;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Host is member 0 and None member 1, so default(HostAccess) is Host, not None.
    /// </summary>
    internal static HostAccess ParseHostAccess(string value)
    {
        if (value == StringTable5.Lookup(-845007600))
        {
            return HostAccess.Host;
        }
        else if (value == StringTable5.Lookup(-844747028))
        {
            return HostAccess.None;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// One of the five case-insensitive parsers: an input that differs from the table text only in
    /// letter case still matches, and a null input throws NullReferenceException from value.Equals
    /// before any ArgumentException. The branch order follows the enum declaration, TopLeft 0
    /// through TopRight 8.
    /// </summary>
    internal static AnchorPosition ParseAnchorPosition(string value)
    {
        if (value.Equals(StringTable5.Lookup(-844952748), cmp))
        {
            return AnchorPosition.TopLeft;
        }
        else if (value.Equals(StringTable5.Lookup(-844422021), cmp))
        {
            return AnchorPosition.BottomCenter;
        }
        else if (value.Equals(StringTable5.Lookup(-844952713), cmp))
        {
            return AnchorPosition.BottomLeft;
        }
        else if (value.Equals(StringTable5.Lookup(-844952826), cmp))
        {
            return AnchorPosition.BottomRight;
        }
        else if (value.Equals(StringTable5.Lookup(-844422136), cmp))
        {
            return AnchorPosition.MiddleCenter;
        }
        else if (value.Equals(StringTable5.Lookup(-844422107), cmp))
        {
            return AnchorPosition.MiddleLeft;
        }
        else if (value.Equals(StringTable5.Lookup(-844422092), cmp))
        {
            return AnchorPosition.MiddleRight;
        }
        else if (value.Equals(StringTable5.Lookup(-844421950), cmp))
        {
            return AnchorPosition.TopCenter;
        }
        else if (value.Equals(StringTable5.Lookup(-844952730), cmp))
        {
            return AnchorPosition.TopRight;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Square and Round keys are the ones the corner-style parsers use. The Butt key appears
    /// only here.
    /// </summary>
    internal static LineCapStyle2 ParseLineCapStyle(string value)
    {
        if (value == StringTable5.Lookup(-844990735))
        {
            return LineCapStyle2.Square;
        }
        else if (value == StringTable5.Lookup(-844991069))
        {
            return LineCapStyle2.Butt;
        }
        else if (value == StringTable5.Lookup(-844990739))
        {
            return LineCapStyle2.Round;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// A chain of 27 ordinal comparisons whose order matches the ScriptEventKind declaration, so
    /// every member is reachable. An unmatched input calls StringTable5.Lookup 27 times before
    /// throwing, and ValidationState is found only on the last test.
    /// </summary>
    internal static ScriptEventKind ParseActionEvent(string value)
    {
        if (value == StringTable5.Lookup(-845014531))
        {
            return ScriptEventKind.Click;
        }
        else if (value == StringTable5.Lookup(-845014550))
        {
            return ScriptEventKind.Change;
        }
        else if (value == StringTable5.Lookup(-844421910))
        {
            return ScriptEventKind.DocClose;
        }
        else if (value == StringTable5.Lookup(-844421893))
        {
            return ScriptEventKind.DocReady;
        }
        else if (value == StringTable5.Lookup(-844421934))
        {
            return ScriptEventKind.Enter;
        }
        else if (value == StringTable5.Lookup(-845028018))
        {
            return ScriptEventKind.Exit;
        }
        else if (value == StringTable5.Lookup(-844992825))
        {
            return ScriptEventKind.Full;
        }
        else if (value == StringTable5.Lookup(-844421824))
        {
            return ScriptEventKind.IndexChange;
        }
        else if (value == StringTable5.Lookup(-844926054))
        {
            return ScriptEventKind.Initialize;
        }
        else if (value == StringTable5.Lookup(-844421863))
        {
            return ScriptEventKind.MouseDown;
        }
        else if (value == StringTable5.Lookup(-844421780))
        {
            return ScriptEventKind.MouseEnter;
        }
        else if (value == StringTable5.Lookup(-844421847))
        {
            return ScriptEventKind.MouseExit;
        }
        else if (value == StringTable5.Lookup(-844421671))
        {
            return ScriptEventKind.MouseUp;
        }
        else if (value == StringTable5.Lookup(-844421794))
        {
            return ScriptEventKind.PostExecute;
        }
        else if (value == StringTable5.Lookup(-844422004))
        {
            return ScriptEventKind.PostOpen;
        }
        else if (value == StringTable5.Lookup(-844421831))
        {
            return ScriptEventKind.PostPrint;
        }
        else if (value == StringTable5.Lookup(-844421987))
        {
            return ScriptEventKind.PostSave;
        }
        else if (value == StringTable5.Lookup(-844421970))
        {
            return ScriptEventKind.PostSign;
        }
        else if (value == StringTable5.Lookup(-844421765))
        {
            return ScriptEventKind.PostSubmit;
        }
        else if (value == StringTable5.Lookup(-844421878))
        {
            return ScriptEventKind.PreExecute;
        }
        else if (value == StringTable5.Lookup(-844421653))
        {
            return ScriptEventKind.PreOpen;
        }
        else if (value == StringTable5.Lookup(-844421953))
        {
            return ScriptEventKind.PrePrint;
        }
        else if (value == StringTable5.Lookup(-844421635))
        {
            return ScriptEventKind.PreSave;
        }
        else if (value == StringTable5.Lookup(-844421745))
        {
            return ScriptEventKind.PreSign;
        }
        else if (value == StringTable5.Lookup(-844421687))
        {
            return ScriptEventKind.PreSubmit;
        }
        else if (value == StringTable5.Lookup(-844421914))
        {
            return ScriptEventKind.Ready;
        }
        else if (value == StringTable5.Lookup(-844421743))
        {
            return ScriptEventKind.ValidationState;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Two keys. RefOnly is member 0 and RefAndDescendents member 1.
    /// </summary>
    internal static ReferenceScope ParseReferenceScope(string value)
    {
        if (value == StringTable5.Lookup(-844421717))
        {
            return ReferenceScope.RefOnly;
        }
        else if (value == StringTable5.Lookup(-844421699))
        {
            return ReferenceScope.RefAndDescendents;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Open key is shared with ParseOpenCloseState. The branches follow the enum order, so the
    /// results run from Open 0 to ReadOnly 3.
    /// </summary>
    internal static FieldAccess ParseFieldAccess(string value)
    {
        if (value == StringTable5.Lookup(-845008034))
        {
            return FieldAccess.Open;
        }
        else if (value == StringTable5.Lookup(-844421547))
        {
            return FieldAccess.NonInteractive;
        }
        else if (value == StringTable5.Lookup(-844421536))
        {
            return FieldAccess.Protected;
        }
        else if (value == StringTable5.Lookup(-845004084))
        {
            return FieldAccess.ReadOnly;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Six layouts tested in declaration order, Position 0 through TopBottom 5. Letter case must
    /// match exactly.
    /// </summary>
    internal static LayoutDirection ParseLayoutDirection(string value)
    {
        if (value == StringTable5.Lookup(-844738537))
        {
            return LayoutDirection.Position;
        }
        else if (value == StringTable5.Lookup(-844882566))
        {
            return LayoutDirection.LeftRightTopBottom;
        }
        else if (value == StringTable5.Lookup(-844989658))
        {
            return LayoutDirection.RightLeftTopBottom;
        }
        else if (value == StringTable5.Lookup(-845015280))
        {
            return LayoutDirection.Row;
        }
        else if (value == StringTable5.Lookup(-844717856))
        {
            return LayoutDirection.Table;
        }
        else if (value == StringTable5.Lookup(-844989654))
        {
            return LayoutDirection.TopBottom;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Uses the shared None key. Here None is member 0, unlike HostAccess, where None is 1.
    /// </summary>
    internal static PairMode ParsePairMode(string value)
    {
        if (value == StringTable5.Lookup(-844747028))
        {
            return PairMode.None;
        }
        else if (value == StringTable5.Lookup(-844421520))
        {
            return PairMode.Pair;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The All key is shared with ParseSelectionScope, where it maps to SelectionScope.All. All is
    /// 0 here and 1 there, so numeric casts between the two enums do not line up.
    /// </summary>
    internal static HighlightScope ParseHighlightScope(string value)
    {
        if (value == StringTable5.Lookup(-844785155))
        {
            return HighlightScope.All;
        }
        else if (value == StringTable5.Lookup(-844295789))
        {
            return HighlightScope.Word;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Normal key is shared with ParseFontWeight, and both enums give Normal the value 0.
    /// </summary>
    internal static FontStyle2 ParseFontStyle(string value)
    {
        if (value == StringTable5.Lookup(-844725559))
        {
            return FontStyle2.Normal;
        }
        else if (value == StringTable5.Lookup(-844748461))
        {
            return FontStyle2.Italic;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Only the two texts behind these keys are accepted; any other input throws with that input as
    /// the message.
    /// </summary>
    internal static FontWeight ParseFontWeight(string value)
    {
        if (value == StringTable5.Lookup(-844725559))
        {
            return FontWeight.Normal;
        }
        else if (value == StringTable5.Lookup(-844748619))
        {
            return FontWeight.Bold;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Link is member 0 and therefore the default; Embed is 1.
    /// </summary>
    internal static FileAttachmentMode ParseFileAttachmentMode(string value)
    {
        if (value == StringTable5.Lookup(-844716087))
        {
            return FileAttachmentMode.Link;
        }
        else if (value == StringTable5.Lookup(-845019612))
        {
            return FileAttachmentMode.Embed;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Accepts the same ContentArea and PageArea keys as ParsePageAreaMode, plus None. The Auto,
    /// PageEven and PageOdd keys that ParsePageAreaMode accepts throw here.
    /// </summary>
    internal static PageScope ParsePageScope(string value)
    {
        if (value == StringTable5.Lookup(-844747028))
        {
            return PageScope.None;
        }
        else if (value == StringTable5.Lookup(-844425072))
        {
            return PageScope.ContentArea;
        }
        else if (value == StringTable5.Lookup(-844424324))
        {
            return PageScope.PageArea;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Tests Include, All, Exclude, in the same order as the enum declaration. The All key is
    /// shared with ParseHighlightScope.
    /// </summary>
    internal static SelectionScope ParseSelectionScope(string value)
    {
        if (value == StringTable5.Lookup(-844421627))
        {
            return SelectionScope.Include;
        }
        else if (value == StringTable5.Lookup(-844785155))
        {
            return SelectionScope.All;
        }
        else if (value == StringTable5.Lookup(-844421609))
        {
            return SelectionScope.Exclude;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Case-insensitive. On failure the exception message is table text from a fixed key rather
    /// than the input, and ParseTextAlignment uses that same key, so the message does not show
    /// which value was rejected.
    /// </summary>
    internal static AutoToggle ParseAutoToggle(string value)
    {
        if (value.Equals(StringTable5.Lookup(-844740210), cmp))
        {
            return AutoToggle.Auto;
        }
        else if (value.Equals(StringTable5.Lookup(-844725061), cmp))
        {
            return AutoToggle.Off;
        }
        else if (value.Equals(StringTable5.Lookup(-844724927), cmp))
        {
            return AutoToggle.On;
        }
        else
        {
            throw new ArgumentException(StringTable5.Lookup(-844727135));
        }
    }

    /// <summary>
    /// Returns EmptyCheck members. Its Any key is the same one ParsePageParity and
    /// ParsePageOccurrenceFirst map to their own Any members.
    /// </summary>
    internal static EmptyCheck ParsePageOccurrence(string value)
    {
        if (value == StringTable5.Lookup(-844701766))
        {
            return EmptyCheck.Any;
        }
        else if (value == StringTable5.Lookup(-844844627))
        {
            return EmptyCheck.Blank;
        }
        else if (value == StringTable5.Lookup(-844421607))
        {
            return EmptyCheck.NotBlank;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Even key is shared with ParsePageSide, where it maps to PageSide.Even. The Odd key is
    /// used only here.
    /// </summary>
    internal static PageParity ParsePageParity(string value)
    {
        if (value == StringTable5.Lookup(-844701766))
        {
            return PageParity.Any;
        }
        else if (value == StringTable5.Lookup(-844729480))
        {
            return PageParity.Even;
        }
        else if (value == StringTable5.Lookup(-844729486))
        {
            return PageParity.Odd;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Returns PageOccurrence members. The First key is shared with ParseNavigationDirection.
    /// </summary>
    internal static PageOccurrence ParsePageOccurrenceFirst(string value)
    {
        if (value == StringTable5.Lookup(-844701766))
        {
            return PageOccurrence.Any;
        }
        else if (value == StringTable5.Lookup(-844736165))
        {
            return PageOccurrence.First;
        }
        else if (value == StringTable5.Lookup(-844703762))
        {
            return PageOccurrence.Last;
        }
        else if (value == StringTable5.Lookup(-844951091))
        {
            return PageOccurrence.Only;
        }
        else if (value == StringTable5.Lookup(-844736145))
        {
            return PageOccurrence.Rest;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Three keys, none of them used elsewhere in the class. OrderedOccurrence is member 0.
    /// </summary>
    internal static PrintingMode ParsePrintingMode(string value)
    {
        if (value == StringTable5.Lookup(-844421590))
        {
            return PrintingMode.OrderedOccurrence;
        }
        else if (value == StringTable5.Lookup(-844421438))
        {
            return PrintingMode.DuplexPaginated;
        }
        else if (value == StringTable5.Lookup(-844421412))
        {
            return PrintingMode.SimplexPaginated;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Case-insensitive. It never returns TextAlignment2.Default, because no key maps to it, so
    /// Default can only come from code that assigns it directly. On failure it throws with the same
    /// fixed table message as ParseAutoToggle.
    /// </summary>
    internal static TextAlignment2 ParseTextAlignment(string value)
    {
        if (value.Equals(StringTable5.Lookup(-844736838), cmp))
        {
            return TextAlignment2.Left;
        }
        else if (value.Equals(StringTable5.Lookup(-844727839), cmp))
        {
            return TextAlignment2.Center;
        }
        else if (value.Equals(StringTable5.Lookup(-844745423), cmp))
        {
            return TextAlignment2.Justify;
        }
        else if (value.Equals(StringTable5.Lookup(-844174155), cmp))
        {
            return TextAlignment2.JustifyAll;
        }
        else if (value.Equals(StringTable5.Lookup(-844174012), cmp))
        {
            return TextAlignment2.Radix;
        }
        else if (value.Equals(StringTable5.Lookup(-844726658), cmp))
        {
            return TextAlignment2.Right;
        }
        else
        {
            throw new ArgumentException(StringTable5.Lookup(-844727135));
        }
    }

    /// <summary>
    /// Case-insensitive, and the Top and Bottom keys are shared with ParseItemPlacement. It never
    /// yields VerticalAlignment2.Default, and unlike ParseTextAlignment it puts the rejected input
    /// in the exception.
    /// </summary>
    internal static VerticalAlignment2 ParseVerticalAlignment(string value)
    {
        if (value.Equals(StringTable5.Lookup(-844748791), cmp))
        {
            return VerticalAlignment2.Top;
        }
        else if (value.Equals(StringTable5.Lookup(-844726677), cmp))
        {
            return VerticalAlignment2.Bottom;
        }
        else if (value.Equals(StringTable5.Lookup(-844704514), cmp))
        {
            return VerticalAlignment2.Middle;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Six patterns matched exactly; CrossHatch is member 0.
    /// </summary>
    internal static FillPattern ParseFillPattern(string value)
    {
        if (value == StringTable5.Lookup(-844421387))
        {
            return FillPattern.CrossHatch;
        }
        else if (value == StringTable5.Lookup(-844421500))
        {
            return FillPattern.CrossDiagonal;
        }
        else if (value == StringTable5.Lookup(-844421488))
        {
            return FillPattern.DiagonalLeft;
        }
        else if (value == StringTable5.Lookup(-844421459))
        {
            return FillPattern.DiagonalRight;
        }
        else if (value == StringTable5.Lookup(-844717900))
        {
            return FillPattern.Vertical;
        }
        else if (value == StringTable5.Lookup(-844717755))
        {
            return FillPattern.Horizontal;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Two keys: ToEdge is 0 and ToCenter is 1.
    /// </summary>
    internal static CenteringMode ParseCenteringMode(string value)
    {
        if (value == StringTable5.Lookup(-844421447))
        {
            return CenteringMode.ToEdge;
        }
        else if (value == StringTable5.Lookup(-844421300))
        {
            return CenteringMode.ToCenter;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Sign, Clear and Verify keys are each used only in this method.
    /// </summary>
    internal static SignatureAction ParseSignatureAction(string value)
    {
        if (value == StringTable5.Lookup(-844421283))
        {
            return SignatureAction.Sign;
        }
        else if (value == StringTable5.Lookup(-844726938))
        {
            return SignatureAction.Clear;
        }
        else if (value == StringTable5.Lookup(-844421278))
        {
            return SignatureAction.Verify;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Manual is tested first and is member 0. The Auto key is the one several other parsers share.
    /// </summary>
    internal static RecalculationMode ParseRecalculationMode(string value)
    {
        if (value == StringTable5.Lookup(-844987061))
        {
            return RecalculationMode.Manual;
        }
        else if (value == StringTable5.Lookup(-844740210))
        {
            return RecalculationMode.Auto;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Name key is shared with ParseElementLabelSource. Name is 0 here but 2 in
    /// ElementLabelSource.
    /// </summary>
    internal static FieldNameMode ParseFieldNameMode(string value)
    {
        if (value == StringTable5.Lookup(-844749392))
        {
            return FieldNameMode.Name;
        }
        else if (value == StringTable5.Lookup(-844747028))
        {
            return FieldNameMode.None;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Three keys unique to this method: Ordered 0, Choice 1, Unordered 2.
    /// </summary>
    internal static SequenceKind ParseSequenceKind(string value)
    {
        if (value == StringTable5.Lookup(-844421259))
        {
            return SequenceKind.Ordered;
        }
        else if (value == StringTable5.Lookup(-844421369))
        {
            return SequenceKind.Choice;
        }
        else if (value == StringTable5.Lookup(-844421366))
        {
            return SequenceKind.Unordered;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Six formats matched exactly and case-sensitively. Xdp is member 0.
    /// </summary>
    internal static SubmitFormat ParseSubmitFormat(string value)
    {
        if (value == StringTable5.Lookup(-844358735))
        {
            return SubmitFormat.Xdp;
        }
        else if (value == StringTable5.Lookup(-844421350))
        {
            return SubmitFormat.Formdata;
        }
        else if (value == StringTable5.Lookup(-844750654))
        {
            return SubmitFormat.Pdf;
        }
        else if (value == StringTable5.Lookup(-844421333))
        {
            return SubmitFormat.Urlencoded;
        }
        else if (value == StringTable5.Lookup(-844421318))
        {
            return SubmitFormat.Xfd;
        }
        else if (value == StringTable5.Lookup(-844734444))
        {
            return SubmitFormat.Xml;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Seven directions. The First, Left and Right keys are reused from other parsers, and the
    /// Next, Back, Down and Up keys appear only here.
    /// </summary>
    internal static NavigationDirection ParseNavigationDirection(string value)
    {
        if (value == StringTable5.Lookup(-844716092))
        {
            return NavigationDirection.Next;
        }
        else if (value == StringTable5.Lookup(-844986402))
        {
            return NavigationDirection.Back;
        }
        else if (value == StringTable5.Lookup(-844421184))
        {
            return NavigationDirection.Down;
        }
        else if (value == StringTable5.Lookup(-844736165))
        {
            return NavigationDirection.First;
        }
        else if (value == StringTable5.Lookup(-844736838))
        {
            return NavigationDirection.Left;
        }
        else if (value == StringTable5.Lookup(-844726658))
        {
            return NavigationDirection.Right;
        }
        else if (value == StringTable5.Lookup(-844421163))
        {
            return NavigationDirection.Up;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Accepts the same keys as three of ParseValidationLevel's, but the enum numbering differs:
    /// Warning is 0 here and 3 there, Disabled 1 versus 0, Error 2 versus 1. Convert between the
    /// two by name, not by numeric cast.
    /// </summary>
    internal static ErrorSeverity ParseErrorSeverity(string value)
    {
        if (value == StringTable5.Lookup(-844424395))
        {
            return ErrorSeverity.Warning;
        }
        else if (value == StringTable5.Lookup(-845002871))
        {
            return ErrorSeverity.Disabled;
        }
        else if (value == StringTable5.Lookup(-844764758))
        {
            return ErrorSeverity.Error;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Mirrors ParseFieldRequirement key for key and value for value.
    /// </summary>
    internal static RequirementKind ParseRequirementKind(string value)
    {
        if (value == StringTable5.Lookup(-844950042))
        {
            return RequirementKind.Optional;
        }
        else if (value == StringTable5.Lookup(-844950059))
        {
            return RequirementKind.Required;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The shared None key gives None (0); Base64 is 1 and Package is 2.
    /// </summary>
    internal static EncodingType ParseEncodingType(string value)
    {
        if (value == StringTable5.Lookup(-844747028))
        {
            return EncodingType.None;
        }
        else if (value == StringTable5.Lookup(-844768656))
        {
            return EncodingType.Base64;
        }
        else if (value == StringTable5.Lookup(-844710423))
        {
            return EncodingType.Package;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Two keys; Import is member 0 and Remerge member 1.
    /// </summary>
    internal static DataMergeAction ParseDataMergeAction(string value)
    {
        if (value == StringTable5.Lookup(-844951061))
        {
            return DataMergeAction.Import;
        }
        else if (value == StringTable5.Lookup(-844421156))
        {
            return DataMergeAction.Remerge;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Both sits between Client and Server with value 1.
    /// </summary>
    internal static SubmitTarget ParseSubmitTarget(string value)
    {
        if (value == StringTable5.Lookup(-844421138))
        {
            return SubmitTarget.Client;
        }
        else if (value == StringTable5.Lookup(-844988833))
        {
            return SubmitTarget.Both;
        }
        else if (value == StringTable5.Lookup(-844421135))
        {
            return SubmitTarget.Server;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Five keys. None is member 3, so default(ScalingMode) is Fit, not None.
    /// </summary>
    internal static ScalingMode ParseScalingMode(string value)
    {
        if (value == StringTable5.Lookup(-844421244))
        {
            return ScalingMode.Fit;
        }
        else if (value == StringTable5.Lookup(-844421238))
        {
            return ScalingMode.Actual;
        }
        else if (value == StringTable5.Lookup(-844736841))
        {
            return ScalingMode.Height;
        }
        else if (value == StringTable5.Lookup(-844747028))
        {
            return ScalingMode.None;
        }
        else if (value == StringTable5.Lookup(-844738425))
        {
            return ScalingMode.Width;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Filler is 0 and Author is 1.
    /// </summary>
    internal static SignatureRole ParseSignatureRole(string value)
    {
        if (value == StringTable5.Lookup(-844421219))
        {
            return SignatureRole.Filler;
        }
        else if (value == StringTable5.Lookup(-844445191))
        {
            return SignatureRole.Author;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Portrait is member 0 and therefore the default.
    /// </summary>
    internal static PageOrientation ParsePageOrientation(string value)
    {
        if (value == StringTable5.Lookup(-844998259))
        {
            return PageOrientation.Portrait;
        }
        else if (value == StringTable5.Lookup(-844998242))
        {
            return PageOrientation.Landscape;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// The Name key is shared with ParseFieldNameMode; the other three keys are used only here.
    /// </summary>
    internal static ElementLabelSource ParseElementLabelSource(string value)
    {
        if (value == StringTable5.Lookup(-845107761))
        {
            return ElementLabelSource.Custom;
        }
        else if (value == StringTable5.Lookup(-845015640))
        {
            return ElementLabelSource.Caption;
        }
        else if (value == StringTable5.Lookup(-844749392))
        {
            return ElementLabelSource.Name;
        }
        else if (value == StringTable5.Lookup(-844421216))
        {
            return ElementLabelSource.ToolTip;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    /// <summary>
    /// Case-insensitive through cmp, and a null input throws NullReferenceException from
    /// value.Equals.
    /// </summary>
    internal static Toward ParseToward(string value)
    {
        if (value.Equals(StringTable5.Lookup(-844421198), cmp))
        {
            return Toward.ToRight;
        }
        else if (value.Equals(StringTable5.Lookup(-844423100), cmp))
        {
            return Toward.ToBottom;
        }
        else if (value.Equals(StringTable5.Lookup(-844423083), cmp))
        {
            return Toward.ToLeft;
        }
        else if (value.Equals(StringTable5.Lookup(-844423080), cmp))
        {
            return Toward.ToTop;
        }
        else
        {
            throw new ArgumentException(value);
        }
    }

    #endregion To enum

    /// <summary>
    /// Implicit values Ordered 0, Choice 1, Unordered 2, as produced by ParseSequenceKind.
    /// </summary>
    internal enum SequenceKind
    {
        Ordered,
        Choice,
        Unordered
    }

    /// <summary>
    /// None is 0, so an unset PairMode reads as None.
    /// </summary>
    internal enum PairMode
    {
        None,
        Pair
    }

    /// <summary>
    /// Values 0 to 3 in the order ParseFieldAccess tests them.
    /// </summary>
    internal enum FieldAccess
    {
        Open,
        NonInteractive,
        Protected,
        ReadOnly
    }

    internal enum SubmitTarget
    {
        Client,
        Both,
        Server
    }

    /// <summary>
    /// Every one of the seven members is reachable from ParseNavigationDirection.
    /// </summary>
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

    internal enum EncodingType
    {
        None,
        Base64,
        Package
    }

    internal enum ChoiceDisplayMode
    {
        UserControl,
        Always,
        MultiSelect,
        OnEntry
    }

    /// <summary>
    /// The numbering differs from ValidationLevel for the shared names; Warning is 0 here.
    /// </summary>
    internal enum ErrorSeverity
    {
        Warning,
        Disabled,
        Error
    }

    internal enum PageScope
    {
        None,
        ContentArea,
        PageArea
    }

    internal enum ReferenceScope
    {
        RefOnly,
        RefAndDescendents
    }

    /// <summary>
    /// TopLeft is 0 and TopRight 8, but the values are not laid out as a grid: BottomCenter is 1
    /// and MiddleLeft is 5, so row or column cannot be computed from the number.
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

    internal enum CheckDigitScheme
    {
        None,
        Mod10Check,
        Mod10Mod11,
        Mod10Double,
        Auto
    }

    /// <summary>
    /// Same numbering as ToggleState: Auto 0, Off 1, On 2.
    /// </summary>
    internal enum AutoToggle
    {
        Auto,
        Off,
        On
    }

    /// <summary>
    /// The result type of ParsePageOccurrence.
    /// </summary>
    internal enum EmptyCheck
    {
        Any,
        Blank,
        NotBlank
    }

    internal enum PrintingMode
    {
        OrderedOccurrence,
        DuplexPaginated,
        SimplexPaginated
    }

    internal enum PageOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Inverted, at 0, is the default value.
    /// </summary>
    internal enum ButtonStyle
    {
        Inverted,
        None,
        Outline,
        Push
    }

    internal enum PageAreaMode
    {
        Auto,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd
    }

    internal enum ItemPlacement
    {
        Left,
        Bottom,
        Inline,
        Right,
        Top
    }

    /// <summary>
    /// Same layout as BorderCornerStyle2, so casts between the two keep their meaning.
    /// </summary>
    internal enum BoxCornerStyle
    {
        Square,
        Round
    }

    internal enum FillPattern
    {
        CrossHatch,
        CrossDiagonal,
        DiagonalLeft,
        DiagonalRight,
        Vertical,
        Horizontal
    }

    /// <summary>
    /// None is last, with value 3.
    /// </summary>
    internal enum ScriptExecutionScope
    {
        Once,
        DataRef,
        Global,
        None
    }

    /// <summary>
    /// Values 0 to 3 in the order ParseToward tests them.
    /// </summary>
    internal enum Toward
    {
        ToRight,
        ToBottom,
        ToLeft,
        ToTop
    }

    internal enum PostalCarrierType
    {
        UsCarrier,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol
    }

    internal enum FontStyle2
    {
        Normal,
        Italic
    }

    internal enum FieldRequirement
    {
        Optional,
        Required
    }

    internal enum PageParity
    {
        Any,
        Even,
        Odd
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

    internal enum RequirementKind
    {
        Optional,
        Required
    }

    /// <summary>
    /// Manual is 0 and Auto is 1.
    /// </summary>
    internal enum RecalculationMode
    {
        Manual,
        Auto
    }

    internal enum DataMergeAction
    {
        Import,
        Remerge
    }

    internal enum CenteringMode
    {
        ToEdge,
        ToCenter
    }

    internal enum LayoutDirection
    {
        Position,
        LeftRightTopBottom,
        RightLeftTopBottom,
        Row,
        Table,
        TopBottom
    }

    internal enum CaptionPosition
    {
        Below,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None
    }

    /// <summary>
    /// The 27 members are declared in the same order as the branches of ParseActionEvent.
    /// </summary>
    internal enum ScriptEventKind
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

    /// <summary>
    /// Other, value 4, is what ParseVisibilityState returns for any unmatched text.
    /// </summary>
    internal enum VisibilityState
    {
        Visible,
        Hidden,
        Inactive,
        Invisible,
        Other
    }

    internal enum CompressionType2
    {
        None,
        FlateCompress
    }

    internal enum SignatureRole
    {
        Filler,
        Author
    }

    /// <summary>
    /// Host is 0 and None is 1.
    /// </summary>
    internal enum HostAccess
    {
        Host,
        None
    }

    internal enum HighlightScope
    {
        All,
        Word
    }

    internal enum DataExchangeMode
    {
        ExportAndImport,
        ExportOnly,
        ImportOnly
    }

    /// <summary>
    /// Ignore is accepted only by ParseValidationLevel; ErrorSeverity has no such member.
    /// </summary>
    internal enum ValidationLevel
    {
        Disabled,
        Error,
        Ignore,
        Warning
    }

    internal enum PageOccurrence
    {
        Any,
        First,
        Last,
        Only,
        Rest
    }

    internal enum FileAttachmentMode
    {
        Link,
        Embed
    }

    internal enum PageSide
    {
        Even,
        Left,
        Right
    }

    internal enum SelectExit
    {
        Select,
        Exit
    }

    /// <summary>
    /// Solid, at 0, is the default value.
    /// </summary>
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
        Raised
    }

    internal enum LineCapStyle2
    {
        Square,
        Butt,
        Round
    }

    /// <summary>
    /// ToText tests only Round; every other value, Square included, gets the same text.
    /// </summary>
    internal enum BorderCornerStyle2
    {
        Square,
        Round
    }

    /// <summary>
    /// ToText maps Default and any out-of-range value to the same text.
    /// </summary>
    internal enum MarkerShape
    {
        Default,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star
    }

    internal enum SelectionScope
    {
        Include,
        All,
        Exclude
    }

    internal enum FieldNameMode
    {
        Name,
        None
    }

    internal enum FontWeight
    {
        Normal,
        Bold
    }

    /// <summary>
    /// Default, value 3, has no parse key.
    /// </summary>
    internal enum VerticalAlignment2
    {
        Top,
        Bottom,
        Middle,
        Default
    }

    internal enum OpenCloseState
    {
        Close,
        Open
    }

    /// <summary>
    /// Default, value 6, has no parse key.
    /// </summary>
    internal enum TextAlignment2
    {
        Left,
        Center,
        Justify,
        JustifyAll,
        Radix,
        Right,
        Default
    }

    internal enum ToggleState
    {
        Auto,
        Off,
        On
    }

    /// <summary>
    /// None is 3, and the default value is Fit.
    /// </summary>
    internal enum ScalingMode
    {
        Fit,
        Actual,
        Height,
        None,
        Width
    }

    internal enum SignatureAction
    {
        Sign,
        Clear,
        Verify
    }

    internal enum ElementLabelSource
    {
        Custom,
        Caption,
        Name,
        ToolTip
    }
}
