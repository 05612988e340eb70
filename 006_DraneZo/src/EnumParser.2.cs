/*
 * Converts text tokens into the enums nested in this class, and converts two of those enums back
 * into text. Each Parse method compares its input with strings that ResourceStrings.gjzz returns
 * for integer keys, returns the member for the first match, and otherwise throws
 * ArgumentException, except ParseVisibilityState, which falls back to Other. Most parsers compare
 * with the string == operator, which is ordinal and case-sensitive; five use string.Equals with
 * the shared NameComparison setting instead. Several parsers first switch on the input's length
 * and one character, so at most one full comparison runs. That comparison setting is the only
 * state the class holds, so the methods can be called in any order.
 */
using System;

/// <summary>
/// Has no instance state: every field and method is static, and the rest are nested enums, which
/// code outside the class names as EnumParser.PageSide and so on.
/// </summary>
internal sealed class EnumParser {
    /// <summary>
    /// Invariant-culture, case-ignoring comparison read by ParseAnchorPosition, ParseAutoToggle,
    /// ParseTextAlignment, ParseVerticalAlignment and ParseMoveDirection, and by no other method.
    /// The field is static and not readonly, so assigning a new value changes how those five
    /// parsers match for every caller from then on.
    /// </summary>
    private static StringComparison NameComparison = StringComparison.InvariantCultureIgnoreCase;

    /// <summary>
    /// Accepts three exact, case-sensitive tokens. Null makes each == test false, because the
    /// string operator accepts null operands, so null reaches the ArgumentException rather than
    /// failing earlier. The keys for Even, Left and Right are also used by ParsePageParity,
    /// ParseCaptionSide, ParseNavigationKey and ParseTextAlignment, so changing one of those
    /// resource strings changes every parser that uses its key.
    /// </summary>
    internal static EnumParser.PageSide ParsePageSide(string a) {
        // Each test is an exact equality, so the first matching token decides the result;
        // reordering the tests only matters if two keys ever yield the same string.
        if (a == ResourceStrings.gjzz(1336925582)) {
            return EnumParser.PageSide.Even;
        }
        if (a == ResourceStrings.gjzz(1336932800)) {
            return EnumParser.PageSide.Left;
        }
        if (a == ResourceStrings.gjzz(1336922244)) {
            return EnumParser.PageSide.Right;
        }
        // The rejected input becomes the exception message, so a failed parse reports the token it
        // could not read; for null the message argument is null.
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Five tokens map to the five ChecksumKind members. The None key is shared with
    /// ParseCompressionMode, ParseCaptionPlacement, ParseBindingScope, ParseButtonStyle,
    /// ParseHostMode, ParseBindingMode, ParseOverflowTarget, ParseLabelSource, ParseEncodingMode
    /// and ParseFitMode. The Auto key is shared with ParsePageAreaTarget, ParseToggleSetting,
    /// ParseAutoToggle and ParseSizingMode.
    /// </summary>
    internal static EnumParser.ChecksumKind ParseChecksumKind(string a) {
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.ChecksumKind.None;
        }
        if (a == ResourceStrings.gjzz(1336056694)) {
            return EnumParser.ChecksumKind.Mod10;
        }
        if (a == ResourceStrings.gjzz(1336056699)) {
            return EnumParser.ChecksumKind._1mod10_1mod11;
        }
        if (a == ResourceStrings.gjzz(1336056599)) {
            return EnumParser.ChecksumKind.DoubleMod10;
        }
        if (a == ResourceStrings.gjzz(1336928052)) {
            return EnumParser.ChecksumKind.Auto;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Two-way parse: only the two exact tokens succeed, and anything else, including an empty
    /// string or a token that differs only in letter case, throws.
    /// </summary>
    internal static EnumParser.CompressionMode2 ParseCompressionMode(string a) {
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.CompressionMode2.None;
        }
        if (a == ResourceStrings.gjzz(1336056600)) {
            return EnumParser.CompressionMode2.FlateCompress;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Five exact tokens map to the five CaptionPlacement members. The None token comes last, but
    /// because the tests are exact its position has no effect on the result.
    /// </summary>
    internal static EnumParser.CaptionPlacement ParseCaptionPlacement(string a) {
        if (a == ResourceStrings.gjzz(1336663537)) {
            return EnumParser.CaptionPlacement.Below;
        }
        if (a == ResourceStrings.gjzz(1336663525)) {
            return EnumParser.CaptionPlacement.Above;
        }
        if (a == ResourceStrings.gjzz(1336056628)) {
            return EnumParser.CaptionPlacement.AboveEmbedded;
        }
        if (a == ResourceStrings.gjzz(1336056608)) {
            return EnumParser.CaptionPlacement.BelowEmbedded;
        }
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.CaptionPlacement.None;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Four tokens, one for each PostalBarcodeKind member. Note that the order of the tests is not
    /// the order of the enum's integer values in every parser, so a test's position says nothing
    /// about the value returned.
    /// </summary>
    internal static EnumParser.PostalBarcodeKind ParsePostalBarcodeKind(string a) {
        if (a == ResourceStrings.gjzz(1336056028)) {
            return EnumParser.PostalBarcodeKind.UsCarrier;
        }
        if (a == ResourceStrings.gjzz(1336056012)) {
            return EnumParser.PostalBarcodeKind.InternationalCarrier;
        }
        if (a == ResourceStrings.gjzz(1336056035)) {
            return EnumParser.PostalBarcodeKind.SecureSymbol;
        }
        if (a == ResourceStrings.gjzz(1336055966)) {
            return EnumParser.PostalBarcodeKind.StandardSymbol;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The None token is the one shared with many other parsers; Once, DataRef and Global use keys
    /// not used elsewhere in this class.
    /// </summary>
    internal static EnumParser.BindingScope ParseBindingScope(string a) {
        if (a == ResourceStrings.gjzz(1336661024)) {
            return EnumParser.BindingScope.Once;
        }
        if (a == ResourceStrings.gjzz(1336181667)) {
            return EnumParser.BindingScope.DataRef;
        }
        if (a == ResourceStrings.gjzz(1336428282)) {
            return EnumParser.BindingScope.Global;
        }
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.BindingScope.None;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Open key is also used by ParseAccessMode for AccessMode.Open, so the same text yields
    /// OpenState.Open (1) here and AccessMode.Open (0) there.
    /// </summary>
    internal static EnumParser.OpenState ParseOpenState(string a) {
        if (a == ResourceStrings.gjzz(1336055947)) {
            return EnumParser.OpenState.Close;
        }
        if (a == ResourceStrings.gjzz(1336646964)) {
            return EnumParser.OpenState.Open;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Never throws: an unmatched token, the empty string or null each produce Other, so every
    /// input yields a value and callers cannot tell a bad token from a deliberate Other by
    /// exception.
    /// </summary>
    internal static EnumParser.VisibilityState ParseVisibilityState(string a) {
        if (a == ResourceStrings.gjzz(1336784569)) {
            return EnumParser.VisibilityState.Visible;
        }
        if (a == ResourceStrings.gjzz(1336871187)) {
            return EnumParser.VisibilityState.Hidden;
        }
        if (a == ResourceStrings.gjzz(1336055999)) {
            return EnumParser.VisibilityState.Inactive;
        }
        if (a == ResourceStrings.gjzz(1336371162)) {
            return EnumParser.VisibilityState.Invisible;
        }
        // The fallback case; for example, a token that differs from the Visible token only in
        // letter case fails the ordinal == test and lands here.
        return EnumParser.VisibilityState.Other;
    }
    /// <summary>
    /// The ContentArea and PageArea keys are also used by ParseOverflowTarget, and the Auto key is
    /// shared with other parsers, but the enum integers differ: ContentArea is 1 in both enums,
    /// whereas Auto (0) here and None (0) there share a value with different tokens.
    /// </summary>
    internal static EnumParser.PageAreaTarget ParsePageAreaTarget(string a) {
        if (a == ResourceStrings.gjzz(1336928052)) {
            return EnumParser.PageAreaTarget.Auto;
        }
        if (a == ResourceStrings.gjzz(1336056533)) {
            return EnumParser.PageAreaTarget.ContentArea;
        }
        if (a == ResourceStrings.gjzz(1336055982)) {
            return EnumParser.PageAreaTarget.PageArea;
        }
        if (a == ResourceStrings.gjzz(1336055889)) {
            return EnumParser.PageAreaTarget.PageEven;
        }
        if (a == ResourceStrings.gjzz(1336055872)) {
            return EnumParser.PageAreaTarget.PageOdd;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The order of the tests follows the enum's integer order: Inverted 0, None 1, Outline 2, Push
    /// 3.
    /// </summary>
    internal static EnumParser.ButtonStyle ParseButtonStyle(string a) {
        if (a == ResourceStrings.gjzz(1336056506)) {
            return EnumParser.ButtonStyle.Inverted;
        }
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.ButtonStyle.None;
        }
        if (a == ResourceStrings.gjzz(1336877651)) {
            return EnumParser.ButtonStyle.Outline;
        }
        if (a == ResourceStrings.gjzz(1336055922)) {
            return EnumParser.ButtonStyle.Push;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Uses the same keys as ParseValidationAction for Disabled, Error and Warning, and adds
    /// Ignore. The integers differ between the two enums (Disabled is 0 here, 1 there), so
    /// converting one to the other needs a name-based mapping, not a cast.
    /// </summary>
    internal static EnumParser.ValidationLevel ParseValidationLevel(string a) {
        if (a == ResourceStrings.gjzz(1336667819)) {
            return EnumParser.ValidationLevel.Disabled;
        }
        if (a == ResourceStrings.gjzz(1336690152)) {
            return EnumParser.ValidationLevel.Error;
        }
        if (a == ResourceStrings.gjzz(1336898659)) {
            return EnumParser.ValidationLevel.Ignore;
        }
        if (a == ResourceStrings.gjzz(1336055929)) {
            return EnumParser.ValidationLevel.Warning;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Left and Right keys are the ones ParsePageSide uses, and the Top and Bottom keys are the
    /// ones ParseVerticalAlignment uses. This parser, however, is case-sensitive while
    /// ParseVerticalAlignment is not.
    /// </summary>
    internal static EnumParser.CaptionSide ParseCaptionSide(string a) {
        if (a == ResourceStrings.gjzz(1336932800)) {
            return EnumParser.CaptionSide.Left;
        }
        if (a == ResourceStrings.gjzz(1336922259)) {
            return EnumParser.CaptionSide.Bottom;
        }
        if (a == ResourceStrings.gjzz(1336903172)) {
            return EnumParser.CaptionSide.Inline;
        }
        if (a == ResourceStrings.gjzz(1336922244)) {
            return EnumParser.CaptionSide.Right;
        }
        if (a == ResourceStrings.gjzz(1336903345)) {
            return EnumParser.CaptionSide.Top;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Uses the same two keys as ParseFieldRequirement, and both enums number Optional 0 and
    /// Required 1.
    /// </summary>
    internal static EnumParser.FieldPresence ParseFieldPresence(string a) {
        if (a == ResourceStrings.gjzz(1336589062)) {
            return EnumParser.FieldPresence.Optional;
        }
        if (a == ResourceStrings.gjzz(1336589079)) {
            return EnumParser.FieldPresence.Required;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Text for each GlyphKind member. A value outside the seven named members, such as
    /// (GlyphKind)9, matches no case and falls to the final return, which gives the same string as
    /// Default.
    /// </summary>
    internal static string ToGlyphName(EnumParser.GlyphKind a) {
        switch (a) {
        case GlyphKind.Default:
            return ResourceStrings.gjzz(1336921690);
        case GlyphKind.Check:
            return ResourceStrings.gjzz(1336365501);
        case GlyphKind.Circle:
            return ResourceStrings.gjzz(1336369929);
        case GlyphKind.Cross:
            return ResourceStrings.gjzz(1336365473);
        case GlyphKind.Diamond:
            return ResourceStrings.gjzz(1336374751);
        case GlyphKind.Square:
            return ResourceStrings.gjzz(1336457503);
        case GlyphKind.Star:
            // The Square case uses the same key that ToShapeName returns for CornerShape.Square,
            // so both methods produce identical text for their square members.
            return ResourceStrings.gjzz(1336365397);
        }
        // Reached only by values outside the declared members, because every named member has its
        // own case above.
        return ResourceStrings.gjzz(1336921690);
    }
    /// <summary>
    /// Returns the Round text only for CornerShape.Round. Square and any undeclared value, for
    /// example (CornerShape)4, get the Square text.
    /// </summary>
    internal static string ToShapeName(EnumParser.CornerShape a) {
        if (a == EnumParser.CornerShape.Square) {
            return ResourceStrings.gjzz(1336457503);
        }
        if (a == EnumParser.CornerShape.Round) {
            return ResourceStrings.gjzz(1336544254);
        }
        return ResourceStrings.gjzz(1336457503);
    }
    /// <summary>
    /// Inputs are sorted by Length and then by one character, so only one candidate string is
    /// compared with ==. For example, a five-character input whose a[1] is 'r' is compared only
    /// with the Cross token. Null skips the switch entirely and reaches the throw, so the a[1] and
    /// a[0] reads never see a null string.
    /// </summary>
    internal static EnumParser.GlyphKind ParseGlyphKind(string a) {
        if (a != null) {
            switch (a.Length) {
            case 7:
                // For seven-character input, index 1 chooses the candidate: 'e' leads to the
                // Default test and 'i' to the Diamond test. Any other character breaks out twice
                // and throws.
                switch (a[1]) {
                case 'e':
                    if (a == ResourceStrings.gjzz(1336917201)) {
                        return EnumParser.GlyphKind.Default;
                    }
                    break;
                case 'i':
                    if (a == ResourceStrings.gjzz(1336800231)) {
                        return EnumParser.GlyphKind.Diamond;
                    }
                    break;
                }
                break;
            // For five-character input, index 1 again selects the candidate: 'h' for Check and 'r'
            // for Cross.
            case 5:
                switch (a[1]) {
                case 'h':
                    if (a == ResourceStrings.gjzz(1336615852)) {
                        return EnumParser.GlyphKind.Check;
                    }
                    break;
                case 'r':
                    if (a == ResourceStrings.gjzz(1336618882)) {
                        return EnumParser.GlyphKind.Cross;
                    }
                    break;
                }
                break;
            // Six-character input is dispatched on its first character. The labels are lower case
            // and the comparison is ordinal, so an input beginning with 'C' or 'S' never reaches
            // an equality test and throws.
            case 6:
                switch (a[0]) {
                case 'c':
                    if (a == ResourceStrings.gjzz(1336787563)) {
                        return EnumParser.GlyphKind.Circle;
                    }
                    break;
                case 's':
                    if (a == ResourceStrings.gjzz(1336662514)) {
                        return EnumParser.GlyphKind.Square;
                    }
                    break;
                }
                break;
            // Only one four-character token exists, so no character dispatch is needed before the
            // comparison.
            case 4:
                if (a == ResourceStrings.gjzz(1336055915)) {
                    return EnumParser.GlyphKind.Star;
                }
                break;
            // Any length other than 4, 5, 6 or 7, including 0 for the empty string, leaves the
            // switch here and throws below.
            default:
                break;
            }
        }
        // The shared exit for null, for unhandled lengths, for unmatched dispatch characters and
        // for failed full comparisons.
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Uses the same Square and Round keys as ParseEdgeShape and ParseLineCap. In CornerShape and
    /// EdgeShape these are 0 and 1; in LineCap Round is 2, because Butt is numbered between them.
    /// </summary>
    internal static EnumParser.CornerShape ParseCornerShape(string a) {
        if (a == ResourceStrings.gjzz(1336662514)) {
            return EnumParser.CornerShape.Square;
        }
        if (a == ResourceStrings.gjzz(1336662478)) {
            return EnumParser.CornerShape.Round;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Exit key is also the one ParseScriptEvent compares for ScriptEvent.Exit, and both enums
    /// return a different integer for it (1 here, 5 there).
    /// </summary>
    internal static EnumParser.ItemAction ParseItemAction(string a) {
        if (a == ResourceStrings.gjzz(1336695425)) {
            return EnumParser.ItemAction.Select;
        }
        if (a == ResourceStrings.gjzz(1336439226)) {
            return EnumParser.ItemAction.Exit;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Four exact tokens; unlike ParseValidationLevel, no token shared with another parser appears
    /// here.
    /// </summary>
    internal static EnumParser.ValidationTiming ParseValidationTiming(string a) {
        if (a == ResourceStrings.gjzz(1336055838)) {
            return EnumParser.ValidationTiming.UserControl;
        }
        if (a == ResourceStrings.gjzz(1336879886)) {
            return EnumParser.ValidationTiming.Always;
        }
        if (a == ResourceStrings.gjzz(1336055820)) {
            return EnumParser.ValidationTiming.MultiSelect;
        }
        if (a == ResourceStrings.gjzz(1336055866)) {
            return EnumParser.ValidationTiming.OnEntry;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Three tokens; ExportAndImport is 0, so default(DataTransferMode) means both directions.
    /// </summary>
    internal static EnumParser.DataTransferMode ParseDataTransferMode(string a) {
        if (a == ResourceStrings.gjzz(1336055852)) {
            return EnumParser.DataTransferMode.ExportAndImport;
        }
        if (a == ResourceStrings.gjzz(1336056262)) {
            return EnumParser.DataTransferMode.ExportOnly;
        }
        if (a == ResourceStrings.gjzz(1336056311)) {
            return EnumParser.DataTransferMode.ImportOnly;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Accepts exactly the tokens ParseCornerShape accepts and returns a separate enum with the
    /// same integers, Square 0 and Round 1.
    /// </summary>
    internal static EnumParser.EdgeShape ParseEdgeShape(string a) {
        if (a == ResourceStrings.gjzz(1336662514)) {
            return EnumParser.EdgeShape.Square;
        }
        if (a == ResourceStrings.gjzz(1336662478)) {
            return EnumParser.EdgeShape.Round;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Uses the same length-then-character dispatch as ParseGlyphKind. Six-character input reads
    /// index 2, and its four labels ('c', 'i', 's', 't') pick among Etched, Raised, Dashed and
    /// Dotted. For example, an input whose a[2] is 't' is compared only with the Dotted token.
    /// </summary>
    internal static EnumParser.BorderStyle ParseBorderStyle(string a) {
        if (a != null) {
            switch (a.Length) {
            case 7:
                // Seven-character input is split by its first character: 'd' for DashDot and 'l'
                // for Lowered.
                switch (a[0]) {
                case 'd':
                    if (a == ResourceStrings.gjzz(1336056292)) {
                        return EnumParser.BorderStyle.DashDot;
                    }
                    break;
                case 'l':
                    if (a == ResourceStrings.gjzz(1336056214)) {
                        return EnumParser.BorderStyle.Lowered;
                    }
                    break;
                }
                break;
            case 6:
                switch (a[2]) {
                case 'c':
                    if (a == ResourceStrings.gjzz(1336056201)) {
                        return EnumParser.BorderStyle.Etched;
                    }
                    break;
                case 'i':
                    if (a == ResourceStrings.gjzz(1336056250)) {
                        return EnumParser.BorderStyle.Raised;
                    }
                    break;
                case 's':
                    if (a == ResourceStrings.gjzz(1336928174)) {
                        return EnumParser.BorderStyle.Dashed;
                    }
                    break;
                case 't':
                    if (a == ResourceStrings.gjzz(1336928189)) {
                        return EnumParser.BorderStyle.Dotted;
                    }
                    break;
                }
                break;
            // Lengths 5, 10 and 8 each have one candidate. Any other length has no case and,
            // having no default label, falls out of the switch to the throw.
            case 5:
                if (a == ResourceStrings.gjzz(1336928083)) {
                    return EnumParser.BorderStyle.Solid;
                }
                break;
            case 10:
                if (a == ResourceStrings.gjzz(1336056216)) {
                    return EnumParser.BorderStyle.DashDotDot;
                }
                break;
            case 8:
                if (a == ResourceStrings.gjzz(1336669980)) {
                    return EnumParser.BorderStyle.Embossed;
                }
                break;
            }
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Accepts the same keys as ParseAutoToggle with the same integers, but compares
    /// case-sensitively with ==, whereas ParseAutoToggle uses NameComparison. It also reports the
    /// input in its exception.
    /// </summary>
    internal static EnumParser.ToggleSetting ParseToggleSetting(string a) {
        if (a == ResourceStrings.gjzz(1336928052)) {
            return EnumParser.ToggleSetting.Auto;
        }
        if (a == ResourceStrings.gjzz(1336880067)) {
            return EnumParser.ToggleSetting.Off;
        }
        if (a == ResourceStrings.gjzz(1336880073)) {
            return EnumParser.ToggleSetting.On;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Two tokens; Host is 0, so default(HostMode) is Host, not None.
    /// </summary>
    internal static EnumParser.HostMode ParseHostMode(string a) {
        if (a == ResourceStrings.gjzz(1336645828)) {
            return EnumParser.HostMode.Host;
        }
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.HostMode.None;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Case-insensitive through NameComparison, so any letter-case variant of a token matches.
    /// a.Equals is an instance call, so a null input throws NullReferenceException before any
    /// ArgumentException. Nine tokens are tested in the same order as the enum's integers 0 to 8.
    /// </summary>
    internal static EnumParser.AnchorPosition ParseAnchorPosition(string a) {
        if (a.Equals(ResourceStrings.gjzz(1336583572), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.TopLeft;
        if (a.Equals(ResourceStrings.gjzz(1336056239), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.BottomCenter;
        if (a.Equals(ResourceStrings.gjzz(1336583561), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.BottomLeft;
        if (a.Equals(ResourceStrings.gjzz(1336583590), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.BottomRight;
        if (a.Equals(ResourceStrings.gjzz(1336056154), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.MiddleCenter;
        if (a.Equals(ResourceStrings.gjzz(1336056137), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.MiddleLeft;
        if (a.Equals(ResourceStrings.gjzz(1336056166), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.MiddleRight;
        if (a.Equals(ResourceStrings.gjzz(1336056084), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.TopCenter;
        if (a.Equals(ResourceStrings.gjzz(1336583558), EnumParser.NameComparison))
            return EnumParser.AnchorPosition.TopRight;
        // As in the == parsers, the unmatched input itself becomes the message.
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Three exact tokens. The Square and Round keys are shared with ParseCornerShape and
    /// ParseEdgeShape; Butt's key appears only here.
    /// </summary>
    internal static EnumParser.LineCap ParseLineCap(string a) {
        if (a == ResourceStrings.gjzz(1336662514)) {
            return EnumParser.LineCap.Square;
        }
        if (a == ResourceStrings.gjzz(1336662148)) {
            return EnumParser.LineCap.Butt;
        }
        if (a == ResourceStrings.gjzz(1336662478)) {
            return EnumParser.LineCap.Round;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Dispatches on Length and then on a per-length index: 5 and 4 use a[0], 8 uses a[6], 11 uses
    /// a[0], 10 uses a[2], 9 uses a[5] and 7 uses a[4]. Lengths 6 and 15 have a single candidate.
    /// For example, an eight-character input whose a[6] is 'g' is compared only with the PostSign
    /// token. If that fails, both breaks lead to the throw.
    /// </summary>
    internal static EnumParser.ScriptEvent ParseScriptEvent(string a) {
        if (a != null) {
            switch (a.Length) {
            case 5:
                switch (a[0]) {
                case 'c':
                    if (a == ResourceStrings.gjzz(1336652923)) {
                        return EnumParser.ScriptEvent.Click;
                    }
                    break;
                case 'e':
                    if (a == ResourceStrings.gjzz(1336056068)) {
                        return EnumParser.ScriptEvent.Enter;
                    }
                    break;
                case 'r':
                    if (a == ResourceStrings.gjzz(1336056072)) {
                        return EnumParser.ScriptEvent.Ready;
                    }
                    break;
                }
                break;
            case 8:
                // Six candidates share this length, so a[6] is the position that tells them apart;
                // an unlisted character there throws without any string comparison.
                switch (a[6]) {
                case 'd':
                    if (a == ResourceStrings.gjzz(1336056111)) {
                        return EnumParser.ScriptEvent.DocReady;
                    }
                    break;
                case 'e':
                    if (a == ResourceStrings.gjzz(1336057566)) {
                        return EnumParser.ScriptEvent.PostOpen;
                    }
                    break;
                case 's':
                    if (a == ResourceStrings.gjzz(1336056124)) {
                        return EnumParser.ScriptEvent.DocClose;
                    }
                    break;
                case 'v':
                    if (a == ResourceStrings.gjzz(1336057537)) {
                        return EnumParser.ScriptEvent.PostSave;
                    }
                    break;
                case 'g':
                    if (a == ResourceStrings.gjzz(1336057584)) {
                        return EnumParser.ScriptEvent.PostSign;
                    }
                    break;
                case 'n':
                    if (a == ResourceStrings.gjzz(1336057571)) {
                        return EnumParser.ScriptEvent.PrePrint;
                    }
                    break;
                }
                break;
            case 4:
                switch (a[0]) {
                case 'e':
                    if (a == ResourceStrings.gjzz(1336439226)) {
                        return EnumParser.ScriptEvent.Exit;
                    }
                    break;
                case 'f':
                    if (a == ResourceStrings.gjzz(1336655928)) {
                        return EnumParser.ScriptEvent.Full;
                    }
                    break;
                }
                break;
            case 11:
                switch (a[0]) {
                case 'i':
                    if (a == ResourceStrings.gjzz(1336057490)) {
                        return EnumParser.ScriptEvent.IndexChange;
                    }
                    break;
                case 'p':
                    if (a == ResourceStrings.gjzz(1336057472)) {
                        return EnumParser.ScriptEvent.PostExecute;
                    }
                    break;
                }
                break;
            case 10:
                switch (a[2]) {
                case 'e':
                    if (a == ResourceStrings.gjzz(1336057436)) {
                        return EnumParser.ScriptEvent.PreExecute;
                    }
                    break;
                case 'i':
                    if (a == ResourceStrings.gjzz(1336597825)) {
                        return EnumParser.ScriptEvent.Initialize;
                    }
                    break;
                case 's':
                    if (a == ResourceStrings.gjzz(1336057519)) {
                        return EnumParser.ScriptEvent.PostSubmit;
                    }
                    break;
                case 'u':
                    if (a == ResourceStrings.gjzz(1336057534)) {
                        return EnumParser.ScriptEvent.MouseEnter;
                    }
                    break;
                }
                break;
            case 9:
                // The labels mix upper case ('D', 'E') and lower case ('r', 'b'). Because the
                // dispatch and the == test are both ordinal, the letter case at index 5 of the
                // input must be exact.
                switch (a[5]) {
                case 'D':
                    if (a == ResourceStrings.gjzz(1336057421)) {
                        return EnumParser.ScriptEvent.MouseDown;
                    }
                    break;
                case 'E':
                    if (a == ResourceStrings.gjzz(1336057469)) {
                        return EnumParser.ScriptEvent.MouseExit;
                    }
                    break;
                case 'r':
                    if (a == ResourceStrings.gjzz(1336057453)) {
                        return EnumParser.ScriptEvent.PostPrint;
                    }
                    break;
                case 'b':
                    if (a == ResourceStrings.gjzz(1336057373)) {
                        return EnumParser.ScriptEvent.PreSubmit;
                    }
                    break;
                }
                break;
            case 7:
                // For seven-character input the fifth character (a[4]) chooses among PreSave,
                // MouseUp, PreOpen and PreSign.
                switch (a[4]) {
                case 'a':
                    if (a == ResourceStrings.gjzz(1336057377)) {
                        return EnumParser.ScriptEvent.PreSave;
                    }
                    break;
                case 'e':
                    if (a == ResourceStrings.gjzz(1336057357)) {
                        return EnumParser.ScriptEvent.MouseUp;
                    }
                    break;
                case 'p':
                    if (a == ResourceStrings.gjzz(1336057407)) {
                        return EnumParser.ScriptEvent.PreOpen;
                    }
                    break;
                case 'i':
                    if (a == ResourceStrings.gjzz(1336057811)) {
                        return EnumParser.ScriptEvent.PreSign;
                    }
                    break;
                }
                break;
            case 6:
                if (a == ResourceStrings.gjzz(1336652918)) {
                    return EnumParser.ScriptEvent.Change;
                }
                break;
            case 15:
                if (a == ResourceStrings.gjzz(1336057797)) {
                    return EnumParser.ScriptEvent.ValidationState;
                }
                break;
            // Every other length, and every input shorter than the index its length case would
            // read, is excluded here, so the indexed reads above stay in bounds.
            default:
                break;
            }
        }
        // Shared failure exit, reached also by null because the outer if skips the switch.
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Two tokens; RefOnly is 0 and is therefore the enum's default value.
    /// </summary>
    internal static EnumParser.ReferenceScope ParseReferenceScope(string a) {
        if (a == ResourceStrings.gjzz(1336057855)) {
            return EnumParser.ReferenceScope.RefOnly;
        }
        if (a == ResourceStrings.gjzz(1336057825)) {
            return EnumParser.ReferenceScope.RefAndDescendents;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Open key is shared with ParseOpenState. NonInteractive, Protected and ReadOnly use their
    /// own keys.
    /// </summary>
    internal static EnumParser.AccessMode ParseAccessMode(string a) {
        if (a == ResourceStrings.gjzz(1336646964)) {
            return EnumParser.AccessMode.Open;
        }
        if (a == ResourceStrings.gjzz(1336057753)) {
            return EnumParser.AccessMode.NonInteractive;
        }
        if (a == ResourceStrings.gjzz(1336057778)) {
            return EnumParser.AccessMode.Protected;
        }
        if (a == ResourceStrings.gjzz(1336667587)) {
            return EnumParser.AccessMode.ReadOnly;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Six tokens map to the six LayoutMode members; names such as Lr_tb are enum identifiers and
    /// must be kept as they are.
    /// </summary>
    internal static EnumParser.LayoutMode ParseLayoutMode(string a) {
        if (a == ResourceStrings.gjzz(1336934079)) {
            return EnumParser.LayoutMode.Position;
        }
        if (a == ResourceStrings.gjzz(1336784647)) {
            return EnumParser.LayoutMode.Lr_tb;
        }
        if (a == ResourceStrings.gjzz(1336661273)) {
            return EnumParser.LayoutMode.Rl_tb;
        }
        if (a == ResourceStrings.gjzz(1336895624)) {
            return EnumParser.LayoutMode.Row;
        }
        if (a == ResourceStrings.gjzz(1336872470)) {
            return EnumParser.LayoutMode.Table;
        }
        if (a == ResourceStrings.gjzz(1336661261)) {
            return EnumParser.LayoutMode.Tb;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Two tokens; the None key is the one shared across many parsers in this class.
    /// </summary>
    internal static EnumParser.BindingMode ParseBindingMode(string a) {
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.BindingMode.None;
        }
        if (a == ResourceStrings.gjzz(1336057762)) {
            return EnumParser.BindingMode.Pair;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The All key is also the one ParseItemFilter uses, where All is 1 rather than 0.
    /// </summary>
    internal static EnumParser.TextBreakMode ParseTextBreakMode(string a) {
        if (a == ResourceStrings.gjzz(1336685718)) {
            return EnumParser.TextBreakMode.All;
        }
        if (a == ResourceStrings.gjzz(1336184266)) {
            return EnumParser.TextBreakMode.Word;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Normal key is shared with ParseFontWeight, and both enums number Normal as 0, so
    /// default(FontStyle2) and default(FontWeight) are each Normal.
    /// </summary>
    internal static EnumParser.FontStyle2 ParseFontStyle(string a) {
        if (a == ResourceStrings.gjzz(1336880241)) {
            return EnumParser.FontStyle2.Normal;
        }
        if (a == ResourceStrings.gjzz(1336903675)) {
            return EnumParser.FontStyle2.Italic;
        }
        throw new ArgumentException(a);
    }
    internal static EnumParser.FontWeight ParseFontWeight(string a) {
        if (a == ResourceStrings.gjzz(1336880241)) {
            return EnumParser.FontWeight.Normal;
        }
        if (a == ResourceStrings.gjzz(1336903645)) {
            return EnumParser.FontWeight.Bold;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Link is 0, so an uninitialised EmbedKind reads as Link.
    /// </summary>
    internal static EnumParser.EmbedKind ParseEmbedKind(string a) {
        if (a == ResourceStrings.gjzz(1336871281)) {
            return EnumParser.EmbedKind.Link;
        }
        if (a == ResourceStrings.gjzz(1336650166)) {
            return EnumParser.EmbedKind.Embed;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The three keys are also used by other parsers: None is widely shared, and ContentArea and
    /// PageArea are shared with ParsePageAreaTarget.
    /// </summary>
    internal static EnumParser.OverflowTarget ParseOverflowTarget(string a) {
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.OverflowTarget.None;
        }
        if (a == ResourceStrings.gjzz(1336056533)) {
            return EnumParser.OverflowTarget.ContentArea;
        }
        if (a == ResourceStrings.gjzz(1336055982)) {
            return EnumParser.OverflowTarget.PageArea;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Include is 0, All 1 and Exclude 2, so the test order here follows the integer order.
    /// </summary>
    internal static EnumParser.ItemFilter ParseItemFilter(string a) {
        if (a == ResourceStrings.gjzz(1336057769)) {
            return EnumParser.ItemFilter.Include;
        }
        if (a == ResourceStrings.gjzz(1336685718)) {
            return EnumParser.ItemFilter.All;
        }
        if (a == ResourceStrings.gjzz(1336057691)) {
            return EnumParser.ItemFilter.Exclude;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Case-insensitive through NameComparison, and a null input throws NullReferenceException from
    /// the instance Equals call.
    /// </summary>
    internal static EnumParser.AutoToggle ParseAutoToggle(string a) {
        if (a.Equals(ResourceStrings.gjzz(1336928052), EnumParser.NameComparison))
            return EnumParser.AutoToggle.Auto;
        if (a.Equals(ResourceStrings.gjzz(1336880067), EnumParser.NameComparison))
            return EnumParser.AutoToggle.Off;
        if (a.Equals(ResourceStrings.gjzz(1336880073), EnumParser.NameComparison))
            return EnumParser.AutoToggle.On;
        // Unlike most parsers, the message is a fixed resource string, also used by
        // ParseTextAlignment, so the rejected input does not appear in the exception.
        throw new ArgumentException(ResourceStrings.gjzz(1336922665));
    }
    /// <summary>
    /// The Any key is shared with ParsePageParity and ParsePageOccurrence, and each of those enums
    /// numbers Any as 0.
    /// </summary>
    internal static EnumParser.BlankFilter ParseBlankFilter(string a) {
        if (a == ResourceStrings.gjzz(1336887879)) {
            return EnumParser.BlankFilter.Any;
        }
        if (a == ResourceStrings.gjzz(1336742011)) {
            return EnumParser.BlankFilter.Blank;
        }
        if (a == ResourceStrings.gjzz(1336057677)) {
            return EnumParser.BlankFilter.NotBlank;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Even key is the one ParsePageSide uses, where Even is also 0 only by coincidence of
    /// position; here Any takes 0 and Even is 1.
    /// </summary>
    internal static EnumParser.PageParity ParsePageParity(string a) {
        if (a == ResourceStrings.gjzz(1336887879)) {
            return EnumParser.PageParity.Any;
        }
        if (a == ResourceStrings.gjzz(1336925582)) {
            return EnumParser.PageParity.Even;
        }
        if (a == ResourceStrings.gjzz(1336925592)) {
            return EnumParser.PageParity.Odd;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The First key is shared with ParseNavigationKey, which returns NavigationKey.First (3) for
    /// the same text.
    /// </summary>
    internal static EnumParser.PageOccurrence ParsePageOccurrence(string a) {
        if (a == ResourceStrings.gjzz(1336887879)) {
            return EnumParser.PageOccurrence.Any;
        }
        if (a == ResourceStrings.gjzz(1336932323)) {
            return EnumParser.PageOccurrence.First;
        }
        if (a == ResourceStrings.gjzz(1336898283)) {
            return EnumParser.PageOccurrence.Last;
        }
        if (a == ResourceStrings.gjzz(1336590304)) {
            return EnumParser.PageOccurrence.Only;
        }
        if (a == ResourceStrings.gjzz(1336932247)) {
            return EnumParser.PageOccurrence.Rest;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Three tokens; OrderedOccurrence is 0 and is therefore the default value.
    /// </summary>
    internal static EnumParser.PaginationMode ParsePaginationMode(string a) {
        if (a == ResourceStrings.gjzz(1336057724)) {
            return EnumParser.PaginationMode.OrderedOccurrence;
        }
        if (a == ResourceStrings.gjzz(1336057620)) {
            return EnumParser.PaginationMode.DuplexPaginated;
        }
        if (a == ResourceStrings.gjzz(1336057614)) {
            return EnumParser.PaginationMode.SimplexPaginated;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Case-insensitive: an upper-case form of the Left token returns TextAlignment.Left here but
    /// throws in ParsePageSide, which compares with ==. No token maps to TextAlignment.Default.
    /// </summary>
    internal static EnumParser.TextAlignment ParseTextAlignment(string a) {
        if (a.Equals(ResourceStrings.gjzz(1336932800), EnumParser.NameComparison))
            return EnumParser.TextAlignment.Left;
        if (a.Equals(ResourceStrings.gjzz(1336924009), EnumParser.NameComparison))
            return EnumParser.TextAlignment.Center;
        if (a.Equals(ResourceStrings.gjzz(1336908633), EnumParser.NameComparison))
            return EnumParser.TextAlignment.Justify;
        if (a.Equals(ResourceStrings.gjzz(1336322737), EnumParser.NameComparison))
            return EnumParser.TextAlignment.JustifyAll;
        if (a.Equals(ResourceStrings.gjzz(1336322734), EnumParser.NameComparison))
            return EnumParser.TextAlignment.Radix;
        if (a.Equals(ResourceStrings.gjzz(1336922244), EnumParser.NameComparison))
            return EnumParser.TextAlignment.Right;
        // Failure message is the same fixed resource string used by ParseAutoToggle, not the
        // input.
        throw new ArgumentException(ResourceStrings.gjzz(1336922665));
    }
    /// <summary>
    /// Case-insensitive like ParseTextAlignment, but its failure message is the input. The Top and
    /// Bottom keys are the ones ParseCaptionSide uses.
    /// </summary>
    internal static EnumParser.VerticalAlignment2 ParseVerticalAlignment(string a) {
        if (a.Equals(ResourceStrings.gjzz(1336903345), EnumParser.NameComparison))
            return EnumParser.VerticalAlignment2.Top;
        if (a.Equals(ResourceStrings.gjzz(1336922259), EnumParser.NameComparison))
            return EnumParser.VerticalAlignment2.Bottom;
        if (a.Equals(ResourceStrings.gjzz(1336901531), EnumParser.NameComparison))
            return EnumParser.VerticalAlignment2.Middle;
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Six exact tokens, one for each FillPattern member.
    /// </summary>
    internal static EnumParser.FillPattern ParseFillPattern(string a) {
        if (a == ResourceStrings.gjzz(1336057657)) {
            return EnumParser.FillPattern.CrossHatch;
        }
        if (a == ResourceStrings.gjzz(1336057046)) {
            return EnumParser.FillPattern.CrossDiagonal;
        }
        if (a == ResourceStrings.gjzz(1336057026)) {
            return EnumParser.FillPattern.DiagonalLeft;
        }
        if (a == ResourceStrings.gjzz(1336057073)) {
            return EnumParser.FillPattern.DiagonalRight;
        }
        if (a == ResourceStrings.gjzz(1336872922)) {
            return EnumParser.FillPattern.Vertical;
        }
        if (a == ResourceStrings.gjzz(1336872909)) {
            return EnumParser.FillPattern.Horizontal;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Two tokens; ToEdge is 0 and is the default.
    /// </summary>
    internal static EnumParser.AlignTarget ParseAlignTarget(string a) {
        if (a == ResourceStrings.gjzz(1336057069)) {
            return EnumParser.AlignTarget.ToEdge;
        }
        if (a == ResourceStrings.gjzz(1336056990)) {
            return EnumParser.AlignTarget.ToCenter;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Sign, Clear and Verify map to 0, 1 and 2, following the test order.
    /// </summary>
    internal static EnumParser.SignatureAction ParseSignatureAction(string a) {
        if (a == ResourceStrings.gjzz(1336056961)) {
            return EnumParser.SignatureAction.Sign;
        }
        if (a == ResourceStrings.gjzz(1336923116)) {
            return EnumParser.SignatureAction.Clear;
        }
        if (a == ResourceStrings.gjzz(1336057012)) {
            return EnumParser.SignatureAction.Verify;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Manual is 0, so an unset SizingMode reads as Manual, not Auto.
    /// </summary>
    internal static EnumParser.SizingMode ParseSizingMode(string a) {
        if (a == ResourceStrings.gjzz(1336617900)) {
            return EnumParser.SizingMode.Manual;
        }
        if (a == ResourceStrings.gjzz(1336928052)) {
            return EnumParser.SizingMode.Auto;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Name key is shared with ParseTooltipSource, where Name is 2, not 0 as here.
    /// </summary>
    internal static EnumParser.LabelSource ParseLabelSource(string a) {
        if (a == ResourceStrings.gjzz(1336904501)) {
            return EnumParser.LabelSource.Name;
        }
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.LabelSource.None;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Three exact tokens; Ordered is the default value 0.
    /// </summary>
    internal static EnumParser.ChildOrder ParseChildOrder(string a) {
        if (a == ResourceStrings.gjzz(1336057017)) {
            return EnumParser.ChildOrder.Ordered;
        }
        if (a == ResourceStrings.gjzz(1336057003)) {
            return EnumParser.ChildOrder.Choice;
        }
        if (a == ResourceStrings.gjzz(1336056924)) {
            return EnumParser.ChildOrder.Unordered;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Six exact tokens, one for each SubmitFormat member, tested in the enum's integer order.
    /// </summary>
    internal static EnumParser.SubmitFormat ParseSubmitFormat(string a) {
        if (a == ResourceStrings.gjzz(1336254268)) {
            return EnumParser.SubmitFormat.Xdp;
        }
        if (a == ResourceStrings.gjzz(1336056908)) {
            return EnumParser.SubmitFormat.Formdata;
        }
        if (a == ResourceStrings.gjzz(1336905288)) {
            return EnumParser.SubmitFormat.Pdf;
        }
        if (a == ResourceStrings.gjzz(1336056959)) {
            return EnumParser.SubmitFormat.Urlencoded;
        }
        if (a == ResourceStrings.gjzz(1336056940)) {
            return EnumParser.SubmitFormat.Xfd;
        }
        if (a == ResourceStrings.gjzz(1336921786)) {
            return EnumParser.SubmitFormat.Xml;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Length 2 has one candidate. Length 4 splits on a[0] among 'b', 'd', 'l' and 'n', and length
    /// 5 on a[0] between 'f' and 'r'. The Left, Right and First keys are shared with other parsers.
    /// </summary>
    internal static EnumParser.NavigationKey ParseNavigationKey(string a) {
        if (a != null) {
            switch (a.Length) {
            case 2:
                if (a == ResourceStrings.gjzz(1336056857)) {
                    return EnumParser.NavigationKey.Up;
                }
                break;
            case 4:
                switch (a[0]) {
                case 'b':
                    if (a == ResourceStrings.gjzz(1336618705)) {
                        return EnumParser.NavigationKey.Back;
                    }
                    break;
                case 'd':
                    if (a == ResourceStrings.gjzz(1336056850)) {
                        return EnumParser.NavigationKey.Down;
                    }
                    break;
                case 'l':
                    if (a == ResourceStrings.gjzz(1336932800)) {
                        return EnumParser.NavigationKey.Left;
                    }
                    break;
                case 'n':
                    if (a == ResourceStrings.gjzz(1336871242)) {
                        return EnumParser.NavigationKey.Next;
                    }
                    break;
                }
                break;
            case 5:
                switch (a[0]) {
                case 'f':
                    if (a == ResourceStrings.gjzz(1336932323)) {
                        return EnumParser.NavigationKey.First;
                    }
                    break;
                case 'r':
                    if (a == ResourceStrings.gjzz(1336922244)) {
                        return EnumParser.NavigationKey.Right;
                    }
                    break;
                }
                break;
            // Other lengths, including 0 and 3, find no candidate and throw.
            default:
                break;
            }
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Same keys as ParseValidationLevel minus Ignore, numbered Warning 0, Disabled 1 and Error 2.
    /// </summary>
    internal static EnumParser.ValidationAction ParseValidationAction(string a) {
        if (a == ResourceStrings.gjzz(1336055929)) {
            return EnumParser.ValidationAction.Warning;
        }
        if (a == ResourceStrings.gjzz(1336667819)) {
            return EnumParser.ValidationAction.Disabled;
        }
        if (a == ResourceStrings.gjzz(1336690152)) {
            return EnumParser.ValidationAction.Error;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Identical tokens and integers to ParseFieldPresence, returning the separate FieldRequirement
    /// enum.
    /// </summary>
    internal static EnumParser.FieldRequirement ParseFieldRequirement(string a) {
        if (a == ResourceStrings.gjzz(1336589062)) {
            return EnumParser.FieldRequirement.Optional;
        }
        if (a == ResourceStrings.gjzz(1336589079)) {
            return EnumParser.FieldRequirement.Required;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// None is 0, so the default EncodingMode means no encoding.
    /// </summary>
    internal static EnumParser.EncodingMode ParseEncodingMode(string a) {
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.EncodingMode.None;
        }
        if (a == ResourceStrings.gjzz(1336702302)) {
            return EnumParser.EncodingMode.Base64;
        }
        if (a == ResourceStrings.gjzz(1336873780)) {
            return EnumParser.EncodingMode.Package;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Import is 0 and Remerge 1; the Import key appears only in this parser.
    /// </summary>
    internal static EnumParser.MergeMode ParseMergeMode(string a) {
        if (a == ResourceStrings.gjzz(1336590222)) {
            return EnumParser.MergeMode.Import;
        }
        if (a == ResourceStrings.gjzz(1336056846)) {
            return EnumParser.MergeMode.Remerge;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Client 0, Both 1 and Server 2, matching the test order.
    /// </summary>
    internal static EnumParser.ExecutionSide ParseExecutionSide(string a) {
        if (a == ResourceStrings.gjzz(1336056880)) {
            return EnumParser.ExecutionSide.Client;
        }
        if (a == ResourceStrings.gjzz(1336660048)) {
            return EnumParser.ExecutionSide.Both;
        }
        if (a == ResourceStrings.gjzz(1336056869)) {
            return EnumParser.ExecutionSide.Server;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Five tokens. None is 3 here, so default(FitMode) is Fit, not None.
    /// </summary>
    internal static EnumParser.FitMode ParseFitMode(string a) {
        if (a == ResourceStrings.gjzz(1336057302)) {
            return EnumParser.FitMode.Fit;
        }
        if (a == ResourceStrings.gjzz(1336057308)) {
            return EnumParser.FitMode.Actual;
        }
        if (a == ResourceStrings.gjzz(1336932831)) {
            return EnumParser.FitMode.Height;
        }
        if (a == ResourceStrings.gjzz(1336901650)) {
            return EnumParser.FitMode.None;
        }
        if (a == ResourceStrings.gjzz(1336933903)) {
            return EnumParser.FitMode.Width;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Filler is 0 and is the default value.
    /// </summary>
    internal static EnumParser.ContentRole ParseContentRole(string a) {
        if (a == ResourceStrings.gjzz(1336057281)) {
            return EnumParser.ContentRole.Filler;
        }
        if (a == ResourceStrings.gjzz(1336112419)) {
            return EnumParser.ContentRole.Author;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Portrait is 0 and is therefore the default orientation value.
    /// </summary>
    internal static EnumParser.PageOrientation ParsePageOrientation(string a) {
        if (a == ResourceStrings.gjzz(1336669424)) {
            return EnumParser.PageOrientation.Portrait;
        }
        if (a == ResourceStrings.gjzz(1336669411)) {
            return EnumParser.PageOrientation.Landscape;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// The Name key is shared with ParseLabelSource; the Custom, Caption and ToolTip keys appear
    /// only here.
    /// </summary>
    internal static EnumParser.TooltipSource ParseTooltipSource(string a) {
        if (a == ResourceStrings.gjzz(1336479000)) {
            return EnumParser.TooltipSource.Custom;
        }
        if (a == ResourceStrings.gjzz(1336653882)) {
            return EnumParser.TooltipSource.Caption;
        }
        if (a == ResourceStrings.gjzz(1336904501)) {
            return EnumParser.TooltipSource.Name;
        }
        if (a == ResourceStrings.gjzz(1336057330)) {
            return EnumParser.TooltipSource.ToolTip;
        }
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Case-insensitive through NameComparison; null throws NullReferenceException, and an unknown
    /// token throws ArgumentException carrying the input.
    /// </summary>
    internal static EnumParser.MoveDirection ParseMoveDirection(string a) {
        if (a.Equals(ResourceStrings.gjzz(1336057316), EnumParser.NameComparison))
            return EnumParser.MoveDirection.ToRight;
        if (a.Equals(ResourceStrings.gjzz(1336057238), EnumParser.NameComparison))
            return EnumParser.MoveDirection.ToBottom;
        if (a.Equals(ResourceStrings.gjzz(1336057241), EnumParser.NameComparison))
            return EnumParser.MoveDirection.ToLeft;
        if (a.Equals(ResourceStrings.gjzz(1336057226), EnumParser.NameComparison))
            return EnumParser.MoveDirection.ToTop;
        throw new ArgumentException(a);
    }
    /// <summary>
    /// Integer values are explicit, so adding a member cannot shift these, but reusing a number
    /// would make two names equal. This and every enum below is int-backed, and default() yields
    /// the member numbered 0.
    /// </summary>
    internal enum PageParity : int {
        Any = 0,
        Even = 1,
        Odd = 2
    }

    internal enum FontStyle2 : int {
        Normal = 0,
        Italic = 1
    }

    internal enum ReferenceScope : int {
        RefOnly = 0,
        RefAndDescendents = 1
    }

    internal enum SizingMode : int {
        Manual = 0,
        Auto = 1
    }

    internal enum LabelSource : int {
        Name = 0,
        None = 1
    }

    /// <summary>
    /// Shares the ContentArea and PageArea names with OverflowTarget, whose members have the same
    /// integers 1 and 2.
    /// </summary>
    internal enum PageAreaTarget : int {
        Auto = 0,
        ContentArea = 1,
        PageArea = 2,
        PageEven = 3,
        PageOdd = 4
    }

    internal enum AccessMode : int {
        Open = 0,
        NonInteractive = 1,
        Protected = 2,
        ReadOnly = 3
    }

    /// <summary>
    /// Other (4) is what ParseVisibilityState returns for any unrecognised input, so it doubles as
    /// the catch-all member.
    /// </summary>
    internal enum VisibilityState : int {
        Visible = 0,
        Hidden = 1,
        Inactive = 2,
        Invisible = 3,
        Other = 4
    }

    internal enum PaginationMode : int {
        OrderedOccurrence = 0,
        DuplexPaginated = 1,
        SimplexPaginated = 2
    }

    internal enum BindingMode : int {
        None = 0,
        Pair = 1
    }

    internal enum CompressionMode2 : int {
        None = 0,
        FlateCompress = 1
    }

    internal enum DataTransferMode : int {
        ExportAndImport = 0,
        ExportOnly = 1,
        ImportOnly = 2
    }

    internal enum ChildOrder : int {
        Ordered = 0,
        Choice = 1,
        Unordered = 2
    }

    internal enum CaptionPlacement : int {
        Below = 0,
        Above = 1,
        AboveEmbedded = 2,
        BelowEmbedded = 3,
        None = 4
    }

    internal enum HostMode : int {
        Host = 0,
        None = 1
    }

    internal enum TextBreakMode : int {
        All = 0,
        Word = 1
    }

    internal enum ValidationAction : int {
        Warning = 0,
        Disabled = 1,
        Error = 2
    }

    internal enum AutoToggle : int {
        Auto = 0,
        Off = 1,
        On = 2
    }

    /// <summary>
    /// Solid is 0, so an unset BorderStyle reads as Solid; ParseBorderStyle returns each of the
    /// nine members for one token.
    /// </summary>
    internal enum BorderStyle : int {
        Solid = 0,
        DashDot = 1,
        DashDotDot = 2,
        Dashed = 3,
        Dotted = 4,
        Embossed = 5,
        Etched = 6,
        Lowered = 7,
        Raised = 8
    }

    internal enum MergeMode : int {
        Import = 0,
        Remerge = 1
    }

    internal enum ItemFilter : int {
        Include = 0,
        All = 1,
        Exclude = 2
    }

    internal enum CornerShape : int {
        Square = 0,
        Round = 1
    }

    internal enum FieldRequirement : int {
        Optional = 0,
        Required = 1
    }

    internal enum LineCap : int {
        Square = 0,
        Butt = 1,
        Round = 2
    }

    internal enum ButtonStyle : int {
        Inverted = 0,
        None = 1,
        Outline = 2,
        Push = 3
    }

    internal enum BlankFilter : int {
        Any = 0,
        Blank = 1,
        NotBlank = 2
    }

    internal enum ValidationTiming : int {
        UserControl = 0,
        Always = 1,
        MultiSelect = 2,
        OnEntry = 3
    }

    /// <summary>
    /// Default is 6, not 0, so default(TextAlignment) is Left, and ParseTextAlignment returns
    /// Default for no input.
    /// </summary>
    internal enum TextAlignment : int {
        Left = 0,
        Center = 1,
        Justify = 2,
        JustifyAll = 3,
        Radix = 4,
        Right = 5,
        Default = 6
    }

    internal enum PageSide : int {
        Even = 0,
        Left = 1,
        Right = 2
    }

    internal enum ExecutionSide : int {
        Client = 0,
        Both = 1,
        Server = 2
    }

    internal enum MoveDirection : int {
        ToRight = 0,
        ToBottom = 1,
        ToLeft = 2,
        ToTop = 3
    }

    /// <summary>
    /// Twenty-seven members numbered consecutively 0 to 26; ParseScriptEvent maps one token to
    /// each.
    /// </summary>
    internal enum ScriptEvent : int {
        Click = 0,
        Change = 1,
        DocClose = 2,
        DocReady = 3,
        Enter = 4,
        Exit = 5,
        Full = 6,
        IndexChange = 7,
        Initialize = 8,
        MouseDown = 9,
        MouseEnter = 10,
        MouseExit = 11,
        MouseUp = 12,
        PostExecute = 13,
        PostOpen = 14,
        PostPrint = 15,
        PostSave = 16,
        PostSign = 17,
        PostSubmit = 18,
        PreExecute = 19,
        PreOpen = 20,
        PrePrint = 21,
        PreSave = 22,
        PreSign = 23,
        PreSubmit = 24,
        Ready = 25,
        ValidationState = 26
    }

    internal enum LayoutMode : int {
        Position = 0,
        Lr_tb = 1,
        Rl_tb = 2,
        Row = 3,
        Table = 4,
        Tb = 5
    }

    internal enum ContentRole : int {
        Filler = 0,
        Author = 1
    }

    internal enum EdgeShape : int {
        Square = 0,
        Round = 1
    }

    internal enum BindingScope : int {
        Once = 0,
        DataRef = 1,
        Global = 2,
        None = 3
    }

    internal enum ItemAction : int {
        Select = 0,
        Exit = 1
    }

    /// <summary>
    /// Nine positions numbered 0 to 8 in the order ParseAnchorPosition tests them.
    /// </summary>
    internal enum AnchorPosition : int {
        TopLeft = 0,
        BottomCenter = 1,
        BottomLeft = 2,
        BottomRight = 3,
        MiddleCenter = 4,
        MiddleLeft = 5,
        MiddleRight = 6,
        TopCenter = 7,
        TopRight = 8
    }

    internal enum TooltipSource : int {
        Custom = 0,
        Caption = 1,
        Name = 2,
        ToolTip = 3
    }

    internal enum FillPattern : int {
        CrossHatch = 0,
        CrossDiagonal = 1,
        DiagonalLeft = 2,
        DiagonalRight = 3,
        Vertical = 4,
        Horizontal = 5
    }

    internal enum ToggleSetting : int {
        Auto = 0,
        Off = 1,
        On = 2
    }

    /// <summary>
    /// Default is 0, which matches the fallback ToGlyphName uses for undeclared values.
    /// </summary>
    internal enum GlyphKind : int {
        Default = 0,
        Check = 1,
        Circle = 2,
        Cross = 3,
        Diamond = 4,
        Square = 5,
        Star = 6
    }

    internal enum ValidationLevel : int {
        Disabled = 0,
        Error = 1,
        Ignore = 2,
        Warning = 3
    }

    internal enum CaptionSide : int {
        Left = 0,
        Bottom = 1,
        Inline = 2,
        Right = 3,
        Top = 4
    }

    internal enum SignatureAction : int {
        Sign = 0,
        Clear = 1,
        Verify = 2
    }

    /// <summary>
    /// Next is 0 although ParseNavigationKey tests Up first; the order of the tests does not follow
    /// these integers.
    /// </summary>
    internal enum NavigationKey : int {
        Next = 0,
        Back = 1,
        Down = 2,
        First = 3,
        Left = 4,
        Right = 5,
        Up = 6
    }

    internal enum OpenState : int {
        Close = 0,
        Open = 1
    }

    internal enum OverflowTarget : int {
        None = 0,
        ContentArea = 1,
        PageArea = 2
    }

    internal enum FontWeight : int {
        Normal = 0,
        Bold = 1
    }

    internal enum PageOrientation : int {
        Portrait = 0,
        Landscape = 1
    }

    /// <summary>
    /// The identifier _1mod10_1mod11 is kept as declared; ParseChecksumKind returns it for its own
    /// token.
    /// </summary>
    internal enum ChecksumKind : int {
        None = 0,
        Mod10 = 1,
        _1mod10_1mod11 = 2,
        DoubleMod10 = 3,
        Auto = 4
    }

    internal enum AlignTarget : int {
        ToEdge = 0,
        ToCenter = 1
    }

    internal enum EncodingMode : int {
        None = 0,
        Base64 = 1,
        Package = 2
    }

    internal enum FieldPresence : int {
        Optional = 0,
        Required = 1
    }

    internal enum PostalBarcodeKind : int {
        UsCarrier = 0,
        InternationalCarrier = 1,
        SecureSymbol = 2,
        StandardSymbol = 3
    }

    /// <summary>
    /// Default is 3, so default(VerticalAlignment2) is Top; ParseVerticalAlignment never returns
    /// Default.
    /// </summary>
    internal enum VerticalAlignment2 : int {
        Top = 0,
        Bottom = 1,
        Middle = 2,
        Default = 3
    }

    internal enum SubmitFormat : int {
        Xdp = 0,
        Formdata = 1,
        Pdf = 2,
        Urlencoded = 3,
        Xfd = 4,
        Xml = 5
    }

    internal enum PageOccurrence : int {
        Any = 0,
        First = 1,
        Last = 2,
        Only = 3,
        Rest = 4
    }

    /// <summary>
    /// Order of the integers differs from an intuitive size order: Fit 0, Actual 1, Height 2, None
    /// 3, Width 4.
    /// </summary>
    internal enum FitMode : int {
        Fit = 0,
        Actual = 1,
        Height = 2,
        None = 3,
        Width = 4
    }

    internal enum EmbedKind : int {
        Link = 0,
        Embed = 1
    }
}
