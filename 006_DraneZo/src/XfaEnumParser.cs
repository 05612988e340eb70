/*
 * Turns attribute text into the nested enums declared below, and turns two of those enums back
 * into text. Each parser compares its input against entries fetched from StringTable.Get by
 * integer key, tries them in source order, and returns the member tied to the first match;
 * otherwise it throws ArgumentException, except ParseVisibilityState, which falls back to a member
 * instead. Most comparisons use string equality, which is ordinal and case-sensitive, while the
 * few that go through IgnoreCaseComparison accept any letter casing. The class holds no state
 * beyond that one comparison setting, so the methods can be called in any order. Many keys are
 * reused across parsers while the members they yield carry different numbers, so convert between
 * these enums by name rather than by casting.
 */
using System;

internal sealed class XfaEnumParser
{
    /// <summary>
    /// Comparison shared by the five parsers that ignore case: ParseAnchorPosition, ParseTriState,
    /// ParseTextAlignment, ParseVerticalAlignment and ParseFocusDirection. The invariant culture
    /// keeps their results independent of the thread's current culture. Those methods call
    /// value.Equals on the input itself, so a null input throws NullReferenceException there rather
    /// than ArgumentException.
    /// </summary>
    private static System.StringComparison IgnoreCaseComparison = System.StringComparison.InvariantCultureIgnoreCase;

    /// <summary>
    /// Maps text to Even (0), Left (1) or Right (2) by exact ordinal equality, so a differently
    /// cased form throws. The Even key is the one ParseParityFilter also tests, and the Left and
    /// Right keys are shared with ParseCaptionPlacement, ParseTextAlignment and
    /// ParseNavigationDirection.
    /// </summary>
    internal static XfaEnumParser.PageSide ParsePageSide(string value)
    {
        if (value == StringTable.Get(516028473))
        {
            return XfaEnumParser.PageSide.Even;
        }

        if (value == StringTable.Get(516021755))
        {
            return XfaEnumParser.PageSide.Left;
        }

        if (value == StringTable.Get(516027711))
        {
            return XfaEnumParser.PageSide.Right;
        }

        // The rejected text becomes the exception message and the parameter name is left unset;
        // most parsers below end the same way.
        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Checks None, Mod10, _1mod10_1mod11, DoubleMod10 and Auto in that order, which matches the
    /// enum's numbering 0 to 4. The None key is the one shared with ParseCompressionMode,
    /// ParseTextPlacement, ParseBindingScope and others. The Auto key recurs in ParsePageAreaKind,
    /// ParseToggleState, ParseTriState and ParseLayoutMode, where Auto is 0 or 1 rather than 4.
    /// </summary>
    internal static XfaEnumParser.ChecksumMethod ParseChecksumMethod(string value)
    {
        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.ChecksumMethod.None;
        }

        if (value == StringTable.Get(516722925))
        {
            return XfaEnumParser.ChecksumMethod.Mod10;
        }

        if (value == StringTable.Get(516722928))
        {
            return XfaEnumParser.ChecksumMethod._1mod10_1mod11;
        }

        if (value == StringTable.Get(516722892))
        {
            return XfaEnumParser.ChecksumMethod.DoubleMod10;
        }

        if (value == StringTable.Get(516014735))
        {
            return XfaEnumParser.ChecksumMethod.Auto;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Accepts only two texts. The shared None text yields CompressionMode2.None (0) here, just as
    /// it yields ChecksumMethod.None (0), whereas ParseTextPlacement turns the same text into
    /// TextPlacement.None with value 4.
    /// </summary>
    internal static XfaEnumParser.CompressionMode2 ParseCompressionMode(string value)
    {
        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.CompressionMode2.None;
        }

        if (value == StringTable.Get(516722911))
        {
            return XfaEnumParser.CompressionMode2.FlateCompress;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// None is tested last even though Below is numbered 0, so check order does not follow the
    /// numbering here. Because each key appears once in the chain, the order only changes how many
    /// lookups run, never which member is returned. Example: the shared None text passes four
    /// failed comparisons and yields TextPlacement.None, whose integer value is 4.
    /// </summary>
    internal static XfaEnumParser.TextPlacement ParseTextPlacement(string value)
    {
        if (value == StringTable.Get(516290846))
        {
            return XfaEnumParser.TextPlacement.Below;
        }

        if (value == StringTable.Get(516290914))
        {
            return XfaEnumParser.TextPlacement.Above;
        }

        if (value == StringTable.Get(516730667))
        {
            return XfaEnumParser.TextPlacement.AboveEmbedded;
        }

        if (value == StringTable.Get(516730631))
        {
            return XfaEnumParser.TextPlacement.BelowEmbedded;
        }

        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.TextPlacement.None;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Four texts map to UsCarrier, InternationalCarrier, SecureSymbol and StandardSymbol, numbered
    /// 0 to 3 in the order they are tested.
    /// </summary>
    internal static XfaEnumParser.PostalSymbology ParsePostalSymbology(string value)
    {
        if (value == StringTable.Get(516730643))
        {
            return XfaEnumParser.PostalSymbology.UsCarrier;
        }

        if (value == StringTable.Get(516730723))
        {
            return XfaEnumParser.PostalSymbology.InternationalCarrier;
        }

        if (value == StringTable.Get(516730744))
        {
            return XfaEnumParser.PostalSymbology.SecureSymbol;
        }

        if (value == StringTable.Get(516730709))
        {
            return XfaEnumParser.PostalSymbology.StandardSymbol;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// None is numbered 3 here, while Grouping and RegionScope give None the value 0, so an integer
    /// taken from BindingScope must not be reinterpreted as either of those.
    /// </summary>
    internal static XfaEnumParser.BindingScope ParseBindingScope(string value)
    {
        if (value == StringTable.Get(516288815))
        {
            return XfaEnumParser.BindingScope.Once;
        }

        if (value == StringTable.Get(516593808))
        {
            return XfaEnumParser.BindingScope.DataRef;
        }

        if (value == StringTable.Get(516325179))
        {
            return XfaEnumParser.BindingScope.Global;
        }

        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.BindingScope.None;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The Open key is also tested by ParseAccessMode, where the same text yields AccessMode.Open
    /// with value 0, whereas here it gives OpenState.Open with value 1 and Close takes 0.
    /// </summary>
    internal static XfaEnumParser.OpenState ParseOpenState(string value)
    {
        if (value == StringTable.Get(516730784))
        {
            return XfaEnumParser.OpenState.Close;
        }

        if (value == StringTable.Get(516274667))
        {
            return XfaEnumParser.OpenState.Open;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Unlike every other parser here, this one never throws: text matching none of the four keys
    /// comes back as Other (4). A caller can only tell unrecognised text apart by checking for
    /// Other.
    /// </summary>
    internal static XfaEnumParser.VisibilityState ParseVisibilityState(string value)
    {
        if (value == StringTable.Get(516135054))
        {
            return XfaEnumParser.VisibilityState.Visible;
        }

        if (value == StringTable.Get(515976364))
        {
            return XfaEnumParser.VisibilityState.Hidden;
        }

        if (value == StringTable.Get(516730804))
        {
            return XfaEnumParser.VisibilityState.Inactive;
        }

        if (value == StringTable.Get(516503870))
        {
            return XfaEnumParser.VisibilityState.Invisible;
        }

        return XfaEnumParser.VisibilityState.Other;
    }

    /// <summary>
    /// The ContentArea and PageArea keys are the same ones ParseRegionScope tests, and both enums
    /// number those members 1 and 2, but Auto here (0) and None there (0) come from different keys.
    /// The Auto key is shared with ParseChecksumMethod, ParseToggleState, ParseTriState and
    /// ParseLayoutMode.
    /// </summary>
    internal static XfaEnumParser.PageAreaKind ParsePageAreaKind(string value)
    {
        if (value == StringTable.Get(516014735))
        {
            return XfaEnumParser.PageAreaKind.Auto;
        }

        if (value == StringTable.Get(516722954))
        {
            return XfaEnumParser.PageAreaKind.ContentArea;
        }

        if (value == StringTable.Get(516730757))
        {
            return XfaEnumParser.PageAreaKind.PageArea;
        }

        if (value == StringTable.Get(516730774))
        {
            return XfaEnumParser.PageAreaKind.PageEven;
        }

        if (value == StringTable.Get(516730855))
        {
            return XfaEnumParser.PageAreaKind.PageOdd;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// None is 1 in this enum, so the shared None text yields 1 from this method but 0 from
    /// ParseGrouping or ParseRegionScope.
    /// </summary>
    internal static XfaEnumParser.HighlightStyle ParseHighlightStyle(string value)
    {
        if (value == StringTable.Get(516723121))
        {
            return XfaEnumParser.HighlightStyle.Inverted;
        }

        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.HighlightStyle.None;
        }

        if (value == StringTable.Get(515966828))
        {
            return XfaEnumParser.HighlightStyle.Outline;
        }

        if (value == StringTable.Get(516730857))
        {
            return XfaEnumParser.HighlightStyle.Push;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Shares its Disabled, Error and Warning keys with ParseValidationSeverity but numbers them
    /// differently: Warning is 3 here and 0 there, Disabled 0 here and 1 there. Only this method
    /// accepts the Ignore text (2); passing it to ParseValidationSeverity throws.
    /// </summary>
    internal static XfaEnumParser.ValidationAction ParseValidationAction(string value)
    {
        if (value == StringTable.Get(516279380))
        {
            return XfaEnumParser.ValidationAction.Disabled;
        }

        if (value == StringTable.Get(516055710))
        {
            return XfaEnumParser.ValidationAction.Error;
        }

        if (value == StringTable.Get(515987144))
        {
            return XfaEnumParser.ValidationAction.Ignore;
        }

        if (value == StringTable.Get(516730878))
        {
            return XfaEnumParser.ValidationAction.Warning;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Left, Right, Bottom and Top reuse keys tested by ParsePageSide, ParseVerticalAlignment and
    /// ParseTextAlignment. Comparison here is case-sensitive while ParseVerticalAlignment and
    /// ParseTextAlignment ignore case, so a text differing only in casing passes there and throws
    /// here.
    /// </summary>
    internal static XfaEnumParser.CaptionPlacement ParseCaptionPlacement(string value)
    {
        if (value == StringTable.Get(516021755))
        {
            return XfaEnumParser.CaptionPlacement.Left;
        }

        if (value == StringTable.Get(516027692))
        {
            return XfaEnumParser.CaptionPlacement.Bottom;
        }

        if (value == StringTable.Get(516006847))
        {
            return XfaEnumParser.CaptionPlacement.Inline;
        }

        if (value == StringTable.Get(516027711))
        {
            return XfaEnumParser.CaptionPlacement.Right;
        }

        if (value == StringTable.Get(516006666))
        {
            return XfaEnumParser.CaptionPlacement.Top;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Uses the same two keys as ParsePresence with the same numbering (Optional 0, Required 1), so
    /// both methods give the same integer for every accepted input.
    /// </summary>
    internal static XfaEnumParser.FieldRequirement ParseFieldRequirement(string value)
    {
        if (value == StringTable.Get(516202450))
        {
            return XfaEnumParser.FieldRequirement.Optional;
        }

        if (value == StringTable.Get(516202433))
        {
            return XfaEnumParser.FieldRequirement.Required;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Works in the reverse direction, from a CheckSymbol to table text. It draws on its own set of
    /// keys, distinct from those ParseCheckSymbol compares against: Default reads key 516025205
    /// here, while ParseCheckSymbol matches key 516004128. The Square key here is the same one
    /// GetLineCapName returns.
    /// </summary>
    internal static string GetCheckSymbolName(XfaEnumParser.CheckSymbol value)
    {
        switch (value)
        {
            case XfaEnumParser.CheckSymbol.Default:
                {
                    return StringTable.Get(516025205);
                }

            case XfaEnumParser.CheckSymbol.Check:
                {
                    return StringTable.Get(516516967);
                }

            case XfaEnumParser.CheckSymbol.Circle:
                {
                    return StringTable.Get(516504677);
                }

            case XfaEnumParser.CheckSymbol.Cross:
                {
                    return StringTable.Get(516516971);
                }

            case XfaEnumParser.CheckSymbol.Diamond:
                {
                    return StringTable.Get(516508153);
                }

            case XfaEnumParser.CheckSymbol.Square:
                {
                    return StringTable.Get(516331749);
                }

            case XfaEnumParser.CheckSymbol.Star:
                {
                    return StringTable.Get(516516991);
                }
        }

        // Reached for any value outside 0 to 6, such as (CheckSymbol)9, and returns the same text
        // as Default instead of throwing.
        return StringTable.Get(516025205);
    }

    /// <summary>
    /// Produces table text for a LineCapStyle, reusing the key that GetCheckSymbolName returns for
    /// Square.
    /// </summary>
    internal static string GetLineCapName(XfaEnumParser.LineCapStyle value)
    {
        switch (value)
        {
            case XfaEnumParser.LineCapStyle.Square:
                {
                    return StringTable.Get(516331749);
                }

            case XfaEnumParser.LineCapStyle.Round:
                {
                    return StringTable.Get(516173793);
                }
        }

        // Values other than 0 and 1, for example (LineCapStyle)5, fall back to the Square text, so
        // this method never throws.
        return StringTable.Get(516331749);
    }

    /// <summary>
    /// Seven texts map to Default through Star in numeric order 0 to 6. The Square key tested here
    /// is the same one read by ParseLineCap, ParseCornerStyle and ParseStrokeCap.
    /// </summary>
    internal static XfaEnumParser.CheckSymbol ParseCheckSymbol(string value)
    {
        if (value == StringTable.Get(516004128))
        {
            return XfaEnumParser.CheckSymbol.Default;
        }

        if (value == StringTable.Get(516229048))
        {
            return XfaEnumParser.CheckSymbol.Check;
        }

        if (value == StringTable.Get(516156641))
        {
            return XfaEnumParser.CheckSymbol.Circle;
        }

        if (value == StringTable.Get(516229982))
        {
            return XfaEnumParser.CheckSymbol.Cross;
        }

        if (value == StringTable.Get(516152093))
        {
            return XfaEnumParser.CheckSymbol.Diamond;
        }

        if (value == StringTable.Get(516291857))
        {
            return XfaEnumParser.CheckSymbol.Square;
        }

        if (value == StringTable.Get(516730816))
        {
            return XfaEnumParser.CheckSymbol.Star;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Accepts the same two keys as ParseCornerStyle with the same numbering (Square 0, Round 1).
    /// ParseStrokeCap accepts them too but puts Round at 2, so LineCapStyle.Round cast to StrokeCap
    /// would become Butt.
    /// </summary>
    internal static XfaEnumParser.LineCapStyle ParseLineCap(string value)
    {
        if (value == StringTable.Get(516291857))
        {
            return XfaEnumParser.LineCapStyle.Square;
        }

        if (value == StringTable.Get(516291853))
        {
            return XfaEnumParser.LineCapStyle.Round;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The Exit key is shared with ParseScriptEvent, where the same text yields ScriptEvent.Exit
    /// (5) instead of ExitAction.Exit (1).
    /// </summary>
    internal static XfaEnumParser.ExitAction ParseExitAction(string value)
    {
        if (value == StringTable.Get(516055541))
        {
            return XfaEnumParser.ExitAction.Select;
        }

        if (value == StringTable.Get(516313165))
        {
            return XfaEnumParser.ExitAction.Exit;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Four texts are tested in the enum's numeric order, UserControl (0) through OnEntry (3). An
    /// unmatched input throws with that input as the message.
    /// </summary>
    internal static XfaEnumParser.ValidationTrigger ParseValidationTrigger(string value)
    {
        if (value == StringTable.Get(516730837))
        {
            return XfaEnumParser.ValidationTrigger.UserControl;
        }

        if (value == StringTable.Get(515968697))
        {
            return XfaEnumParser.ValidationTrigger.Always;
        }

        if (value == StringTable.Get(516730403))
        {
            return XfaEnumParser.ValidationTrigger.MultiSelect;
        }

        if (value == StringTable.Get(516730417))
        {
            return XfaEnumParser.ValidationTrigger.OnEntry;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Three texts map to ExportAndImport, ExportOnly and ImportOnly (0 to 2). Because comparison
    /// is ordinal, letter case and any surrounding whitespace must match the table entry exactly.
    /// </summary>
    internal static XfaEnumParser.DataExchangeMode ParseDataExchangeMode(string value)
    {
        if (value == StringTable.Get(516730371))
        {
            return XfaEnumParser.DataExchangeMode.ExportAndImport;
        }

        if (value == StringTable.Get(516730397))
        {
            return XfaEnumParser.DataExchangeMode.ExportOnly;
        }

        if (value == StringTable.Get(516730476))
        {
            return XfaEnumParser.DataExchangeMode.ImportOnly;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Same keys and numbering as ParseLineCap, so CornerStyle and LineCapStyle values line up one
    /// to one.
    /// </summary>
    internal static XfaEnumParser.CornerStyle ParseCornerStyle(string value)
    {
        if (value == StringTable.Get(516291857))
        {
            return XfaEnumParser.CornerStyle.Square;
        }

        if (value == StringTable.Get(516291853))
        {
            return XfaEnumParser.CornerStyle.Round;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Nine texts are tested in numeric order from Solid (0) to Raised (8). The first match returns
    /// at once, so an unmatched input costs nine table lookups before the exception.
    /// </summary>
    internal static XfaEnumParser.BorderStyle ParseBorderStyle(string value)
    {
        if (value == StringTable.Get(516014700))
        {
            return XfaEnumParser.BorderStyle.Solid;
        }

        if (value == StringTable.Get(516730491))
        {
            return XfaEnumParser.BorderStyle.DashDot;
        }

        if (value == StringTable.Get(516730463))
        {
            return XfaEnumParser.BorderStyle.DashDotDot;
        }

        if (value == StringTable.Get(516014617))
        {
            return XfaEnumParser.BorderStyle.Dashed;
        }

        if (value == StringTable.Get(516014614))
        {
            return XfaEnumParser.BorderStyle.Dotted;
        }

        if (value == StringTable.Get(516281289))
        {
            return XfaEnumParser.BorderStyle.Embossed;
        }

        if (value == StringTable.Get(516730542))
        {
            return XfaEnumParser.BorderStyle.Etched;
        }

        if (value == StringTable.Get(516730445))
        {
            return XfaEnumParser.BorderStyle.Lowered;
        }

        if (value == StringTable.Get(516730545))
        {
            return XfaEnumParser.BorderStyle.Raised;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Same three keys and numbering as ParseTriState (Auto 0, Off 1, On 2). This version compares
    /// case-sensitively and reports the rejected input in the exception, while ParseTriState
    /// ignores case and throws a fixed table message.
    /// </summary>
    internal static XfaEnumParser.ToggleState ParseToggleState(string value)
    {
        if (value == StringTable.Get(516014735))
        {
            return XfaEnumParser.ToggleState.Auto;
        }

        if (value == StringTable.Get(515969020))
        {
            return XfaEnumParser.ToggleState.Off;
        }

        if (value == StringTable.Get(515968962))
        {
            return XfaEnumParser.ToggleState.On;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Host takes 0 and None takes 1, so the shared None text yields 1 here but 0 from
    /// ParseEncodingMode.
    /// </summary>
    internal static XfaEnumParser.HostSource ParseHostSource(string value)
    {
        if (value == StringTable.Get(516276187))
        {
            return XfaEnumParser.HostSource.Host;
        }

        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.HostSource.None;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Matches without regard to letter case under the invariant culture, trying TopLeft (0)
    /// through TopRight (8) in numeric order. Because Equals is called on value itself, a null
    /// input throws NullReferenceException rather than the ArgumentException at the end.
    /// </summary>
    internal static XfaEnumParser.AnchorPosition ParseAnchorPosition(string value)
    {
        if (value.Equals(StringTable.Get(516194624), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.TopLeft;
        }

        if (value.Equals(StringTable.Get(516730500), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.BottomCenter;
        }

        if (value.Equals(StringTable.Get(516194723), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.BottomLeft;
        }

        if (value.Equals(StringTable.Get(516194738), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.BottomRight;
        }

        if (value.Equals(StringTable.Get(516730513), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.MiddleCenter;
        }

        if (value.Equals(StringTable.Get(516730606), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.MiddleLeft;
        }

        if (value.Equals(StringTable.Get(516730621), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.MiddleRight;
        }

        if (value.Equals(StringTable.Get(516730571), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.TopCenter;
        }

        if (value.Equals(StringTable.Get(516194642), IgnoreCaseComparison))
        {
            return XfaEnumParser.AnchorPosition.TopRight;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Puts Butt between Square and Round, shifting Round to 2. Example: the Round text yields
    /// StrokeCap.Round (2) here but LineCapStyle.Round (1) from ParseLineCap and CornerStyle.Round
    /// (1) from ParseCornerStyle.
    /// </summary>
    internal static XfaEnumParser.StrokeCap ParseStrokeCap(string value)
    {
        if (value == StringTable.Get(516291857))
        {
            return XfaEnumParser.StrokeCap.Square;
        }

        if (value == StringTable.Get(516292163))
        {
            return XfaEnumParser.StrokeCap.Butt;
        }

        if (value == StringTable.Get(516291853))
        {
            return XfaEnumParser.StrokeCap.Round;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The longest chain in the class: 27 texts mapped to values 0 to 26 in numeric order, so an
    /// unmatched input costs 27 table lookups before ArgumentException. The Exit key is shared with
    /// ParseExitAction.
    /// </summary>
    internal static XfaEnumParser.ScriptEvent ParseScriptEvent(string value)
    {
        if (value == StringTable.Get(516264609))
        {
            return XfaEnumParser.ScriptEvent.Click;
        }

        if (value == StringTable.Get(516264542))
        {
            return XfaEnumParser.ScriptEvent.Change;
        }

        if (value == StringTable.Get(516730163))
        {
            return XfaEnumParser.ScriptEvent.DocClose;
        }

        if (value == StringTable.Get(516730116))
        {
            return XfaEnumParser.ScriptEvent.DocReady;
        }

        if (value == StringTable.Get(516730587))
        {
            return XfaEnumParser.ScriptEvent.Enter;
        }

        if (value == StringTable.Get(516313165))
        {
            return XfaEnumParser.ScriptEvent.Exit;
        }

        if (value == StringTable.Get(516285735))
        {
            return XfaEnumParser.ScriptEvent.Full;
        }

        if (value == StringTable.Get(516730185))
        {
            return XfaEnumParser.ScriptEvent.IndexChange;
        }

        if (value == StringTable.Get(516225042))
        {
            return XfaEnumParser.ScriptEvent.Initialize;
        }

        if (value == StringTable.Get(516730338))
        {
            return XfaEnumParser.ScriptEvent.MouseDown;
        }

        if (value == StringTable.Get(516730293))
        {
            return XfaEnumParser.ScriptEvent.MouseEnter;
        }

        if (value == StringTable.Get(516730354))
        {
            return XfaEnumParser.ScriptEvent.MouseExit;
        }

        if (value == StringTable.Get(516729890))
        {
            return XfaEnumParser.ScriptEvent.MouseUp;
        }

        if (value == StringTable.Get(516730279))
        {
            return XfaEnumParser.ScriptEvent.PostExecute;
        }

        if (value == StringTable.Get(516730133))
        {
            return XfaEnumParser.ScriptEvent.PostOpen;
        }

        if (value == StringTable.Get(516730306))
        {
            return XfaEnumParser.ScriptEvent.PostPrint;
        }

        if (value == StringTable.Get(516730214))
        {
            return XfaEnumParser.ScriptEvent.PostSave;
        }

        if (value == StringTable.Get(516730231))
        {
            return XfaEnumParser.ScriptEvent.PostSign;
        }

        if (value == StringTable.Get(516730244))
        {
            return XfaEnumParser.ScriptEvent.PostSubmit;
        }

        if (value == StringTable.Get(516730259))
        {
            return XfaEnumParser.ScriptEvent.PreExecute;
        }

        if (value == StringTable.Get(516729908))
        {
            return XfaEnumParser.ScriptEvent.PreOpen;
        }

        if (value == StringTable.Get(516730232))
        {
            return XfaEnumParser.ScriptEvent.PrePrint;
        }

        if (value == StringTable.Get(516729862))
        {
            return XfaEnumParser.ScriptEvent.PreSave;
        }

        if (value == StringTable.Get(516729864))
        {
            return XfaEnumParser.ScriptEvent.PreSign;
        }

        if (value == StringTable.Get(516730322))
        {
            return XfaEnumParser.ScriptEvent.PreSubmit;
        }

        if (value == StringTable.Get(516730159))
        {
            return XfaEnumParser.ScriptEvent.Ready;
        }

        if (value == StringTable.Get(516729882))
        {
            return XfaEnumParser.ScriptEvent.ValidationState;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// RefOnly is 0 and RefAndDescendents is 1; unmatched text throws with the input as its
    /// message.
    /// </summary>
    internal static XfaEnumParser.ReferenceScope ParseReferenceScope(string value)
    {
        if (value == StringTable.Get(516729972))
        {
            return XfaEnumParser.ReferenceScope.RefOnly;
        }

        if (value == StringTable.Get(516729926))
        {
            return XfaEnumParser.ReferenceScope.RefAndDescendents;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The Open key matches the one ParseOpenState tests, but here Open is 0 rather than 1, with
    /// NonInteractive, Protected and ReadOnly following as 1 to 3.
    /// </summary>
    internal static XfaEnumParser.AccessMode ParseAccessMode(string value)
    {
        if (value == StringTable.Get(516274667))
        {
            return XfaEnumParser.AccessMode.Open;
        }

        if (value == StringTable.Get(516729950))
        {
            return XfaEnumParser.AccessMode.NonInteractive;
        }

        if (value == StringTable.Get(516730025))
        {
            return XfaEnumParser.AccessMode.Protected;
        }

        if (value == StringTable.Get(516278572))
        {
            return XfaEnumParser.AccessMode.ReadOnly;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Six texts map to values 0 to 5 in the order tested. Ordinal comparison means a case or
    /// whitespace variant of an accepted text throws.
    /// </summary>
    internal static XfaEnumParser.LayoutStrategy ParseLayoutStrategy(string value)
    {
        if (value == StringTable.Get(516021000))
        {
            return XfaEnumParser.LayoutStrategy.Position;
        }

        if (value == StringTable.Get(516134444))
        {
            return XfaEnumParser.LayoutStrategy.LeftRightTopBottom;
        }

        if (value == StringTable.Get(516288966))
        {
            return XfaEnumParser.LayoutStrategy.RightLeftTopBottom;
        }

        if (value == StringTable.Get(516267012))
        {
            return XfaEnumParser.LayoutStrategy.Row;
        }

        if (value == StringTable.Get(515976097))
        {
            return XfaEnumParser.LayoutStrategy.Table;
        }

        if (value == StringTable.Get(516288970))
        {
            return XfaEnumParser.LayoutStrategy.TopBottom;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The shared None text yields 0 here, the same number it gets from ParseChecksumMethod and
    /// ParseRegionScope.
    /// </summary>
    internal static XfaEnumParser.Grouping ParseGrouping(string value)
    {
        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.Grouping.None;
        }

        if (value == StringTable.Get(516730041))
        {
            return XfaEnumParser.Grouping.Pair;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The All key is also tested by ParseSelectionMode, where the same text gives
    /// SelectionMode.All with value 1 instead of 0.
    /// </summary>
    internal static XfaEnumParser.BreakMode ParseBreakMode(string value)
    {
        if (value == StringTable.Get(516035233))
        {
            return XfaEnumParser.BreakMode.All;
        }

        if (value == StringTable.Get(516594297))
        {
            return XfaEnumParser.BreakMode.Word;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Its Normal key is the same one ParseFontWeight tests, and both enums give Normal the value
    /// 0.
    /// </summary>
    internal static XfaEnumParser.FontPosture ParseFontPosture(string value)
    {
        if (value == StringTable.Get(515967306))
        {
            return XfaEnumParser.FontPosture.Normal;
        }

        if (value == StringTable.Get(516006868))
        {
            return XfaEnumParser.FontPosture.Italic;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Bold is 1. Any text other than the two table entries throws rather than defaulting to
    /// Normal.
    /// </summary>
    internal static XfaEnumParser.FontWeight ParseFontWeight(string value)
    {
        if (value == StringTable.Get(515967306))
        {
            return XfaEnumParser.FontWeight.Normal;
        }

        if (value == StringTable.Get(516006902))
        {
            return XfaEnumParser.FontWeight.Bold;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Link is 0 and Embed is 1. Unmatched text is not defaulted to either and throws.
    /// </summary>
    internal static XfaEnumParser.ObjectEmbedMode ParseObjectEmbedMode(string value)
    {
        if (value == StringTable.Get(515976266))
        {
            return XfaEnumParser.ObjectEmbedMode.Link;
        }

        if (value == StringTable.Get(516263176))
        {
            return XfaEnumParser.ObjectEmbedMode.Embed;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The ContentArea and PageArea keys and their numbers (1 and 2) are the same as in
    /// ParsePageAreaKind, so those two members agree numerically across both enums.
    /// </summary>
    internal static XfaEnumParser.RegionScope ParseRegionScope(string value)
    {
        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.RegionScope.None;
        }

        if (value == StringTable.Get(516722954))
        {
            return XfaEnumParser.RegionScope.ContentArea;
        }

        if (value == StringTable.Get(516730757))
        {
            return XfaEnumParser.RegionScope.PageArea;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Include, All and Exclude are tested in numeric order 0 to 2. The All text is shared with
    /// ParseBreakMode, where All is 0.
    /// </summary>
    internal static XfaEnumParser.SelectionMode ParseSelectionMode(string value)
    {
        if (value == StringTable.Get(516729998))
        {
            return XfaEnumParser.SelectionMode.Include;
        }

        if (value == StringTable.Get(516035233))
        {
            return XfaEnumParser.SelectionMode.All;
        }

        if (value == StringTable.Get(516730000))
        {
            return XfaEnumParser.SelectionMode.Exclude;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Ignores letter case, so a capitalised form of any of the three texts matches. On failure the
    /// exception message is a fixed table entry, the same one ParseTextAlignment throws, so the
    /// rejected text is not carried in the exception.
    /// </summary>
    internal static XfaEnumParser.TriState ParseTriState(string value)
    {
        if (value.Equals(StringTable.Get(516014735), IgnoreCaseComparison))
        {
            return XfaEnumParser.TriState.Auto;
        }

        if (value.Equals(StringTable.Get(515969020), IgnoreCaseComparison))
        {
            return XfaEnumParser.TriState.Off;
        }

        if (value.Equals(StringTable.Get(515968962), IgnoreCaseComparison))
        {
            return XfaEnumParser.TriState.On;
        }

        throw new System.ArgumentException(StringTable.Get(516028386));
    }

    /// <summary>
    /// The Any key is shared with ParseParityFilter and ParseItemPosition, and all three enums
    /// number Any as 0.
    /// </summary>
    internal static XfaEnumParser.EmptyCheck ParseEmptyCheck(string value)
    {
        if (value == StringTable.Get(515986668))
        {
            return XfaEnumParser.EmptyCheck.Any;
        }

        if (value == StringTable.Get(516110993))
        {
            return XfaEnumParser.EmptyCheck.Blank;
        }

        if (value == StringTable.Get(516730082))
        {
            return XfaEnumParser.EmptyCheck.NotBlank;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Reuses ParsePageSide's Even key: the same text yields ParityFilter.Even (1) here and
    /// PageSide.Even (0) there.
    /// </summary>
    internal static XfaEnumParser.ParityFilter ParseParityFilter(string value)
    {
        if (value == StringTable.Get(515986668))
        {
            return XfaEnumParser.ParityFilter.Any;
        }

        if (value == StringTable.Get(516028473))
        {
            return XfaEnumParser.ParityFilter.Even;
        }

        if (value == StringTable.Get(516028467))
        {
            return XfaEnumParser.ParityFilter.Odd;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Five texts map to Any through Rest (0 to 4). The First key is shared with
    /// ParseNavigationDirection, where First is 3.
    /// </summary>
    internal static XfaEnumParser.ItemPosition ParseItemPosition(string value)
    {
        if (value == StringTable.Get(515986668))
        {
            return XfaEnumParser.ItemPosition.Any;
        }

        if (value == StringTable.Get(516019164))
        {
            return XfaEnumParser.ItemPosition.First;
        }

        if (value == StringTable.Get(515988560))
        {
            return XfaEnumParser.ItemPosition.Last;
        }

        if (value == StringTable.Get(516201459))
        {
            return XfaEnumParser.ItemPosition.Only;
        }

        if (value == StringTable.Get(516018720))
        {
            return XfaEnumParser.ItemPosition.Rest;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Three texts map to OrderedOccurrence, DuplexPaginated and SimplexPaginated, numbered 0 to 2
    /// in the order tested.
    /// </summary>
    internal static XfaEnumParser.PaginationMode ParsePaginationMode(string value)
    {
        if (value == StringTable.Get(516730099))
        {
            return XfaEnumParser.PaginationMode.OrderedOccurrence;
        }

        if (value == StringTable.Get(516730059))
        {
            return XfaEnumParser.PaginationMode.DuplexPaginated;
        }

        if (value == StringTable.Get(516729637))
        {
            return XfaEnumParser.PaginationMode.SimplexPaginated;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Case-insensitive like ParseTriState, and it throws the same fixed table message. The six
    /// accepted texts cover values 0 to 5. Left and Right reuse the keys of ParsePageSide and
    /// ParseCaptionPlacement, which compare case-sensitively.
    /// </summary>
    internal static XfaEnumParser.TextAlignment ParseTextAlignment(string value)
    {
        if (value.Equals(StringTable.Get(516021755), IgnoreCaseComparison))
        {
            return XfaEnumParser.TextAlignment.Left;
        }

        if (value.Equals(StringTable.Get(516027042), IgnoreCaseComparison))
        {
            return XfaEnumParser.TextAlignment.Center;
        }

        if (value.Equals(StringTable.Get(516013682), IgnoreCaseComparison))
        {
            return XfaEnumParser.TextAlignment.Justify;
        }

        if (value.Equals(StringTable.Get(516515606), IgnoreCaseComparison))
        {
            return XfaEnumParser.TextAlignment.JustifyAll;
        }

        if (value.Equals(StringTable.Get(516515685), IgnoreCaseComparison))
        {
            return XfaEnumParser.TextAlignment.Radix;
        }

        if (value.Equals(StringTable.Get(516027711), IgnoreCaseComparison))
        {
            return XfaEnumParser.TextAlignment.Right;
        }

        throw new System.ArgumentException(StringTable.Get(516028386));
    }

    /// <summary>
    /// Case-insensitive. Top and Bottom reuse ParseCaptionPlacement's keys, which yield 4 and 1
    /// there instead of 0 and 1 here. Unlike ParseTriState and ParseTextAlignment, it reports the
    /// rejected input in its exception.
    /// </summary>
    internal static XfaEnumParser.VerticalAlignment2 ParseVerticalAlignment(string value)
    {
        if (value.Equals(StringTable.Get(516006666), IgnoreCaseComparison))
        {
            return XfaEnumParser.VerticalAlignment2.Top;
        }

        if (value.Equals(StringTable.Get(516027692), IgnoreCaseComparison))
        {
            return XfaEnumParser.VerticalAlignment2.Bottom;
        }

        if (value.Equals(StringTable.Get(515989408), IgnoreCaseComparison))
        {
            return XfaEnumParser.VerticalAlignment2.Middle;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Six texts map to CrossHatch through Horizontal, values 0 to 5, in the order tested.
    /// </summary>
    internal static XfaEnumParser.HatchPattern ParseHatchPattern(string value)
    {
        if (value == StringTable.Get(516729662))
        {
            return XfaEnumParser.HatchPattern.CrossHatch;
        }

        if (value == StringTable.Get(516729613))
        {
            return XfaEnumParser.HatchPattern.CrossDiagonal;
        }

        if (value == StringTable.Get(516729625))
        {
            return XfaEnumParser.HatchPattern.DiagonalLeft;
        }

        if (value == StringTable.Get(516729718))
        {
            return XfaEnumParser.HatchPattern.DiagonalRight;
        }

        if (value == StringTable.Get(515976181))
        {
            return XfaEnumParser.HatchPattern.Vertical;
        }

        if (value == StringTable.Get(515976134))
        {
            return XfaEnumParser.HatchPattern.Horizontal;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Requires an exact, case-sensitive match. ParseAnchorPosition and ParseFocusDirection ignore
    /// case, but this method does not.
    /// </summary>
    internal static XfaEnumParser.AnchorTarget ParseAnchorTarget(string value)
    {
        if (value == StringTable.Get(516729666))
        {
            return XfaEnumParser.AnchorTarget.ToEdge;
        }

        if (value == StringTable.Get(516729685))
        {
            return XfaEnumParser.AnchorTarget.ToCenter;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Sign, Clear and Verify map to 0, 1 and 2.
    /// </summary>
    internal static XfaEnumParser.SignatureAction ParseSignatureAction(string value)
    {
        if (value == StringTable.Get(516729766))
        {
            return XfaEnumParser.SignatureAction.Sign;
        }

        if (value == StringTable.Get(516027943))
        {
            return XfaEnumParser.SignatureAction.Clear;
        }

        if (value == StringTable.Get(516729771))
        {
            return XfaEnumParser.SignatureAction.Verify;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Auto is 1 here because Manual takes 0, while ParseToggleState and ParseTriState turn the
    /// same Auto text into 0.
    /// </summary>
    internal static XfaEnumParser.LayoutMode ParseLayoutMode(string value)
    {
        if (value == StringTable.Get(516231083))
        {
            return XfaEnumParser.LayoutMode.Manual;
        }

        if (value == StringTable.Get(516014735))
        {
            return XfaEnumParser.LayoutMode.Auto;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Name is 0 and None is 1. The Name key is shared with ParseItemLabelSource, where Name is 2.
    /// </summary>
    internal static XfaEnumParser.CaptionType ParseCaptionType(string value)
    {
        if (value == StringTable.Get(516009713))
        {
            return XfaEnumParser.CaptionType.Name;
        }

        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.CaptionType.None;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Ordered, Choice and Unordered are numbered 0, 1 and 2, the order in which they are tested.
    /// </summary>
    internal static XfaEnumParser.ItemGroupKind ParseItemGroupKind(string value)
    {
        if (value == StringTable.Get(516729790))
        {
            return XfaEnumParser.ItemGroupKind.Ordered;
        }

        if (value == StringTable.Get(516729728))
        {
            return XfaEnumParser.ItemGroupKind.Choice;
        }

        if (value == StringTable.Get(516729747))
        {
            return XfaEnumParser.ItemGroupKind.Unordered;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Six texts are tested in numeric order from Xdp (0) to Xml (5).
    /// </summary>
    internal static XfaEnumParser.SubmitFormat ParseSubmitFormat(string value)
    {
        if (value == StringTable.Get(516657268))
        {
            return XfaEnumParser.SubmitFormat.Xdp;
        }

        if (value == StringTable.Get(516729827))
        {
            return XfaEnumParser.SubmitFormat.Formdata;
        }

        if (value == StringTable.Get(516008771))
        {
            return XfaEnumParser.SubmitFormat.Pdf;
        }

        if (value == StringTable.Get(516729844))
        {
            return XfaEnumParser.SubmitFormat.Urlencoded;
        }

        if (value == StringTable.Get(516729795))
        {
            return XfaEnumParser.SubmitFormat.Xfd;
        }

        if (value == StringTable.Get(516025109))
        {
            return XfaEnumParser.SubmitFormat.Xml;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Seven texts are tested in numeric order from Next (0) to Up (6). First, Left and Right use
    /// keys shared with ParseItemPosition, ParsePageSide, ParseCaptionPlacement and
    /// ParseTextAlignment.
    /// </summary>
    internal static XfaEnumParser.NavigationDirection ParseNavigationDirection(string value)
    {
        if (value == StringTable.Get(515976261))
        {
            return XfaEnumParser.NavigationDirection.Next;
        }

        if (value == StringTable.Get(516230206))
        {
            return XfaEnumParser.NavigationDirection.Back;
        }

        if (value == StringTable.Get(516729801))
        {
            return XfaEnumParser.NavigationDirection.Down;
        }

        if (value == StringTable.Get(516019164))
        {
            return XfaEnumParser.NavigationDirection.First;
        }

        if (value == StringTable.Get(516021755))
        {
            return XfaEnumParser.NavigationDirection.Left;
        }

        if (value == StringTable.Get(516027711))
        {
            return XfaEnumParser.NavigationDirection.Right;
        }

        if (value == StringTable.Get(516729822))
        {
            return XfaEnumParser.NavigationDirection.Up;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Accepts only three of ParseValidationAction's four texts. The Ignore text matches nothing
    /// here and throws.
    /// </summary>
    internal static XfaEnumParser.ValidationSeverity ParseValidationSeverity(string value)
    {
        if (value == StringTable.Get(516730878))
        {
            return XfaEnumParser.ValidationSeverity.Warning;
        }

        if (value == StringTable.Get(516279380))
        {
            return XfaEnumParser.ValidationSeverity.Disabled;
        }

        if (value == StringTable.Get(516055710))
        {
            return XfaEnumParser.ValidationSeverity.Error;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Identical keys and numbering to ParseFieldRequirement.
    /// </summary>
    internal static XfaEnumParser.Presence ParsePresence(string value)
    {
        if (value == StringTable.Get(516202450))
        {
            return XfaEnumParser.Presence.Optional;
        }

        if (value == StringTable.Get(516202433))
        {
            return XfaEnumParser.Presence.Required;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// None, Base64 and Package map to 0, 1 and 2. None comes from the key shared with the other
    /// parsers that yield a None member.
    /// </summary>
    internal static XfaEnumParser.EncodingMode ParseEncodingMode(string value)
    {
        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.EncodingMode.None;
        }

        if (value == StringTable.Get(516051236))
        {
            return XfaEnumParser.EncodingMode.Base64;
        }

        if (value == StringTable.Get(515978922))
        {
            return XfaEnumParser.EncodingMode.Package;
        }

        throw new System.ArgumentException(value);
    }

    internal static XfaEnumParser.DataMergeAction ParseDataMergeAction(string value)
    {
        if (value == StringTable.Get(516201425))
        {
            return XfaEnumParser.DataMergeAction.Import;
        }

        if (value == StringTable.Get(516729381))
        {
            return XfaEnumParser.DataMergeAction.Remerge;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Both sits between Client (0) and Server (2), so the values are not bit flags. Example:
    /// Client | Server is 0 | 2 = 2, which is Server, not Both (1).
    /// </summary>
    internal static XfaEnumParser.ExecutionSide ParseExecutionSide(string value)
    {
        if (value == StringTable.Get(516729399))
        {
            return XfaEnumParser.ExecutionSide.Client;
        }

        if (value == StringTable.Get(516290239))
        {
            return XfaEnumParser.ExecutionSide.Both;
        }

        if (value == StringTable.Get(516729402))
        {
            return XfaEnumParser.ExecutionSide.Server;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Five texts; None is 3 here, placed between Height (2) and Width (4), so the shared None text
    /// gives 3 rather than 0.
    /// </summary>
    internal static XfaEnumParser.ScaleMode ParseScaleMode(string value)
    {
        if (value == StringTable.Get(516729357))
        {
            return XfaEnumParser.ScaleMode.Fit;
        }

        if (value == StringTable.Get(516729363))
        {
            return XfaEnumParser.ScaleMode.Actual;
        }

        if (value == StringTable.Get(516021736))
        {
            return XfaEnumParser.ScaleMode.Height;
        }

        if (value == StringTable.Get(516007341))
        {
            return XfaEnumParser.ScaleMode.None;
        }

        if (value == StringTable.Get(516021176))
        {
            return XfaEnumParser.ScaleMode.Width;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Filler is 0 and Author is 1. Anything else throws with the input as the message.
    /// </summary>
    internal static XfaEnumParser.AuthorMode ParseAuthorMode(string value)
    {
        if (value == StringTable.Get(516729446))
        {
            return XfaEnumParser.AuthorMode.Filler;
        }

        if (value == StringTable.Get(516768069))
        {
            return XfaEnumParser.AuthorMode.Author;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Portrait is 0 and Landscape is 1. Unmatched text is not defaulted and throws.
    /// </summary>
    internal static XfaEnumParser.PageOrientation ParsePageOrientation(string value)
    {
        if (value == StringTable.Get(516280941))
        {
            return XfaEnumParser.PageOrientation.Portrait;
        }

        if (value == StringTable.Get(516280958))
        {
            return XfaEnumParser.PageOrientation.Landscape;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Four texts map to Custom through ToolTip (0 to 3). Name reuses ParseCaptionType's key but is
    /// 2 here instead of 0.
    /// </summary>
    internal static XfaEnumParser.ItemLabelSource ParseItemLabelSource(string value)
    {
        if (value == StringTable.Get(516368371))
        {
            return XfaEnumParser.ItemLabelSource.Custom;
        }

        if (value == StringTable.Get(516267676))
        {
            return XfaEnumParser.ItemLabelSource.Caption;
        }

        if (value == StringTable.Get(516009713))
        {
            return XfaEnumParser.ItemLabelSource.Name;
        }

        if (value == StringTable.Get(516729449))
        {
            return XfaEnumParser.ItemLabelSource.ToolTip;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// Case-insensitive, tested in numeric order ToRight (0) to ToTop (3). A null input throws
    /// NullReferenceException from value.Equals rather than ArgumentException.
    /// </summary>
    internal static XfaEnumParser.FocusDirection ParseFocusDirection(string value)
    {
        if (value.Equals(StringTable.Get(516729467), IgnoreCaseComparison))
        {
            return XfaEnumParser.FocusDirection.ToRight;
        }

        if (value.Equals(StringTable.Get(516729421), IgnoreCaseComparison))
        {
            return XfaEnumParser.FocusDirection.ToBottom;
        }

        if (value.Equals(StringTable.Get(516729438), IgnoreCaseComparison))
        {
            return XfaEnumParser.FocusDirection.ToLeft;
        }

        if (value.Equals(StringTable.Get(516729505), IgnoreCaseComparison))
        {
            return XfaEnumParser.FocusDirection.ToTop;
        }

        throw new System.ArgumentException(value);
    }

    /// <summary>
    /// The numbers follow the check order in ParseNavigationDirection, so the position of the
    /// matching test equals the resulting integer.
    /// </summary>
    internal enum NavigationDirection : int
    {
        Next = 0,
        Back = 1,
        Down = 2,
        First = 3,
        Left = 4,
        Right = 5,
        Up = 6,
    }

    internal enum OpenState : int
    {
        Close = 0,
        Open = 1,
    }

    internal enum SubmitFormat : int
    {
        Xdp = 0,
        Formdata = 1,
        Pdf = 2,
        Urlencoded = 3,
        Xfd = 4,
        Xml = 5,
    }

    internal enum RegionScope : int
    {
        None = 0,
        ContentArea = 1,
        PageArea = 2,
    }

    internal enum LayoutStrategy : int
    {
        Position = 0,
        LeftRightTopBottom = 1,
        RightLeftTopBottom = 2,
        Row = 3,
        Table = 4,
        TopBottom = 5,
    }

    internal enum AuthorMode : int
    {
        Filler = 0,
        Author = 1,
    }

    internal enum ItemPosition : int
    {
        Any = 0,
        First = 1,
        Last = 2,
        Only = 3,
        Rest = 4,
    }

    /// <summary>
    /// Even is 0 here, but ParityFilter gives the text that shares this key the value 1.
    /// </summary>
    internal enum PageSide : int
    {
        Even = 0,
        Left = 1,
        Right = 2,
    }

    internal enum CompressionMode2 : int
    {
        None = 0,
        FlateCompress = 1,
    }

    internal enum LineCapStyle : int
    {
        Square = 0,
        Round = 1,
    }

    internal enum CaptionType : int
    {
        Name = 0,
        None = 1,
    }

    internal enum FontPosture : int
    {
        Normal = 0,
        Italic = 1,
    }

    internal enum HighlightStyle : int
    {
        Inverted = 0,
        None = 1,
        Outline = 2,
        Push = 3,
    }

    internal enum Grouping : int
    {
        None = 0,
        Pair = 1,
    }

    internal enum ToggleState : int
    {
        Auto = 0,
        Off = 1,
        On = 2,
    }

    internal enum StrokeCap : int
    {
        Square = 0,
        Butt = 1,
        Round = 2,
    }

    internal enum ExecutionSide : int
    {
        Client = 0,
        Both = 1,
        Server = 2,
    }

    internal enum Presence : int
    {
        Optional = 0,
        Required = 1,
    }

    /// <summary>
    /// None is the last member at 3, unlike the None members of Grouping and RegionScope.
    /// </summary>
    internal enum BindingScope : int
    {
        Once = 0,
        DataRef = 1,
        Global = 2,
        None = 3,
    }

    internal enum SelectionMode : int
    {
        Include = 0,
        All = 1,
        Exclude = 2,
    }

    internal enum ScaleMode : int
    {
        Fit = 0,
        Actual = 1,
        Height = 2,
        None = 3,
        Width = 4,
    }

    /// <summary>
    /// Numbered differently from ValidationSeverity although the member names overlap: Warning is 3
    /// here and 0 there.
    /// </summary>
    internal enum ValidationAction : int
    {
        Disabled = 0,
        Error = 1,
        Ignore = 2,
        Warning = 3,
    }

    internal enum BorderStyle : int
    {
        Solid = 0,
        DashDot = 1,
        DashDotDot = 2,
        Dashed = 3,
        Dotted = 4,
        Embossed = 5,
        Etched = 6,
        Lowered = 7,
        Raised = 8,
    }

    internal enum ItemLabelSource : int
    {
        Custom = 0,
        Caption = 1,
        Name = 2,
        ToolTip = 3,
    }

    /// <summary>
    /// Read in both directions: ParseCheckSymbol produces these members and GetCheckSymbolName
    /// turns them back into text, falling back to Default's text for numbers outside 0 to 6.
    /// </summary>
    internal enum CheckSymbol : int
    {
        Default = 0,
        Check = 1,
        Circle = 2,
        Cross = 3,
        Diamond = 4,
        Square = 5,
        Star = 6,
    }

    internal enum CornerStyle : int
    {
        Square = 0,
        Round = 1,
    }

    internal enum EmptyCheck : int
    {
        Any = 0,
        Blank = 1,
        NotBlank = 2,
    }

    internal enum ParityFilter : int
    {
        Any = 0,
        Even = 1,
        Odd = 2,
    }

    internal enum CaptionPlacement : int
    {
        Left = 0,
        Bottom = 1,
        Inline = 2,
        Right = 3,
        Top = 4,
    }

    internal enum PageOrientation : int
    {
        Portrait = 0,
        Landscape = 1,
    }

    internal enum TriState : int
    {
        Auto = 0,
        Off = 1,
        On = 2,
    }

    internal enum AnchorTarget : int
    {
        ToEdge = 0,
        ToCenter = 1,
    }

    internal enum AccessMode : int
    {
        Open = 0,
        NonInteractive = 1,
        Protected = 2,
        ReadOnly = 3,
    }

    internal enum EncodingMode : int
    {
        None = 0,
        Base64 = 1,
        Package = 2,
    }

    internal enum ExitAction : int
    {
        Select = 0,
        Exit = 1,
    }

    internal enum ValidationTrigger : int
    {
        UserControl = 0,
        Always = 1,
        MultiSelect = 2,
        OnEntry = 3,
    }

    internal enum TextPlacement : int
    {
        Below = 0,
        Above = 1,
        AboveEmbedded = 2,
        BelowEmbedded = 3,
        None = 4,
    }

    /// <summary>
    /// Twenty-seven members numbered 0 to 26, the range ParseScriptEvent can return.
    /// </summary>
    internal enum ScriptEvent : int
    {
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
        ValidationState = 26,
    }

    internal enum TextAlignment : int
    {
        Left = 0,
        Center = 1,
        Justify = 2,
        JustifyAll = 3,
        Radix = 4,
        Right = 5,
        Default = 6,
    }

    internal enum HatchPattern : int
    {
        CrossHatch = 0,
        CrossDiagonal = 1,
        DiagonalLeft = 2,
        DiagonalRight = 3,
        Vertical = 4,
        Horizontal = 5,
    }

    internal enum SignatureAction : int
    {
        Sign = 0,
        Clear = 1,
        Verify = 2,
    }

    internal enum DataExchangeMode : int
    {
        ExportAndImport = 0,
        ExportOnly = 1,
        ImportOnly = 2,
    }

    internal enum AnchorPosition : int
    {
        TopLeft = 0,
        BottomCenter = 1,
        BottomLeft = 2,
        BottomRight = 3,
        MiddleCenter = 4,
        MiddleLeft = 5,
        MiddleRight = 6,
        TopCenter = 7,
        TopRight = 8,
    }

    /// <summary>
    /// Has no Ignore member, so ParseValidationSeverity can return only 0 to 2.
    /// </summary>
    internal enum ValidationSeverity : int
    {
        Warning = 0,
        Disabled = 1,
        Error = 2,
    }

    internal enum ObjectEmbedMode : int
    {
        Link = 0,
        Embed = 1,
    }

    internal enum DataMergeAction : int
    {
        Import = 0,
        Remerge = 1,
    }

    internal enum VerticalAlignment2 : int
    {
        Top = 0,
        Bottom = 1,
        Middle = 2,
        Default = 3,
    }

    internal enum FieldRequirement : int
    {
        Optional = 0,
        Required = 1,
    }

    internal enum HostSource : int
    {
        Host = 0,
        None = 1,
    }

    internal enum ChecksumMethod : int
    {
        None = 0,
        Mod10 = 1,
        _1mod10_1mod11 = 2,
        DoubleMod10 = 3,
        Auto = 4,
    }

    internal enum ReferenceScope : int
    {
        RefOnly = 0,
        RefAndDescendents = 1,
    }

    internal enum PostalSymbology : int
    {
        UsCarrier = 0,
        InternationalCarrier = 1,
        SecureSymbol = 2,
        StandardSymbol = 3,
    }

    internal enum ItemGroupKind : int
    {
        Ordered = 0,
        Choice = 1,
        Unordered = 2,
    }

    internal enum BreakMode : int
    {
        All = 0,
        Word = 1,
    }

    /// <summary>
    /// Other (4) has no text of its own; ParseVisibilityState returns it for any input that matches
    /// none of the other four keys.
    /// </summary>
    internal enum VisibilityState : int
    {
        Visible = 0,
        Hidden = 1,
        Inactive = 2,
        Invisible = 3,
        Other = 4,
    }

    internal enum PageAreaKind : int
    {
        Auto = 0,
        ContentArea = 1,
        PageArea = 2,
        PageEven = 3,
        PageOdd = 4,
    }

    internal enum FocusDirection : int
    {
        ToRight = 0,
        ToBottom = 1,
        ToLeft = 2,
        ToTop = 3,
    }

    internal enum PaginationMode : int
    {
        OrderedOccurrence = 0,
        DuplexPaginated = 1,
        SimplexPaginated = 2,
    }

    /// <summary>
    /// Auto is 1 here, while ToggleState and TriState number Auto 0 for the same text.
    /// </summary>
    internal enum LayoutMode : int
    {
        Manual = 0,
        Auto = 1,
    }

    internal enum FontWeight : int
    {
        Normal = 0,
        Bold = 1,
    }
}
