/*
 * Converts keyword strings into the enum types nested in this class, and turns CheckGlyph and
 * CornerShape values back into strings. No keyword is written as a literal: each comparison
 * fetches its text from StringTable2.GetString2 by numeric key, at the moment the comparison runs.
 * Each parser tests its keys in a fixed order and returns on the first match. If nothing matches,
 * it throws ArgumentException; ParsePresenceState is the one parser that falls back to an enum
 * member instead. Most parsers use case-sensitive ordinal string equality, a few use the shared
 * ignoreCaseComparison setting, and many table keys are reused, so one entry's text can feed
 * several enum types.
 */
using System;

/// <summary>
/// All members are static and no instance is used anywhere here. The only state the parsers share
/// is the ignoreCaseComparison field.
/// </summary>
internal sealed class FormEnumParsers
{
    /// <summary>
    /// Read only by ParseContentAlignment, ParseToggleMode, ParseTextAlignment,
    /// ParseVerticalAlignment and ParseFlowDirection. InvariantCultureIgnoreCase lets an input that
    /// differs from a keyword only in letter case still match. The field is static and not
    /// readonly, so assigning it changes how all five of those parsers match, at once and
    /// process-wide.
    /// </summary>
    private static StringComparison ignoreCaseComparison = StringComparison.InvariantCultureIgnoreCase;

    /// <summary>
    /// Uses the == operator, which is ordinal and case-sensitive, so only exact text matches. The
    /// keys tested for Left and Right are the same table entries that ParseEdgePlacement,
    /// ParseNavigationDirection and ParseTextAlignment use. The Even key is shared with
    /// ParseParityFilter, so one stored text feeds several enum types.
    /// </summary>
    internal static FormEnumParsers.Side ParseSide(string value)
    {
        if (value == StringTable2.GetString2(2122296878)) return FormEnumParsers.Side.Even;
        if (value == StringTable2.GetString2(2122288108)) return FormEnumParsers.Side.Left;
        if (value == StringTable2.GetString2(2122294056)) return FormEnumParsers.Side.Right;
        // The rejected input itself becomes the exception message, so a caller catching
        // ArgumentException can report exactly which text failed to parse.
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests five keys in enum member order. The first key is the shared table entry that also
    /// yields None in ten other parsers, among them ParseCompressionMode, ParseBindingScope and
    /// ParseImageScaling. The last key is the shared Auto entry used by ParsePaginationScope,
    /// ParseToggleState, ParseToggleMode and ParseRecalculationMode.
    /// </summary>
    internal static FormEnumParsers.ChecksumMode ParseChecksumMode(string value)
    {
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.ChecksumMode.None;
        // The member names carry a leading underscore because a C# identifier cannot begin with a
        // digit. Matching never uses the member names; only the table text decides which member is
        // returned.
        if (value == StringTable2.GetString2(2121475726)) return FormEnumParsers.ChecksumMode._1mod10;
        if (value == StringTable2.GetString2(2121475835)) return FormEnumParsers.ChecksumMode._1mod10_1mod11;
        if (value == StringTable2.GetString2(2121475823)) return FormEnumParsers.ChecksumMode._2mod10;
        if (value == StringTable2.GetString2(2122290328)) return FormEnumParsers.ChecksumMode.Auto;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Only two outcomes exist. Because the comparison is ordinal, a keyword in a different letter
    /// case fails both tests and throws.
    /// </summary>
    internal static FormEnumParsers.CompressionMode2 ParseCompressionMode(string value)
    {
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.CompressionMode2.None;
        if (value == StringTable2.GetString2(2121475804)) return FormEnumParsers.CompressionMode2.FlateCompress;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Every test is a whole-string equality, so a shorter keyword cannot shadow a longer one that
    /// starts with it. The order of tests would matter only if two of these table entries held
    /// identical text, in which case the earlier member wins.
    /// </summary>
    internal static FormEnumParsers.CaptionPlacement ParseCaptionPlacement(string value)
    {
        if (value == StringTable2.GetString2(2122033433)) return FormEnumParsers.CaptionPlacement.Below;
        if (value == StringTable2.GetString2(2122033413)) return FormEnumParsers.CaptionPlacement.Above;
        if (value == StringTable2.GetString2(2121455920)) return FormEnumParsers.CaptionPlacement.AboveEmbedded;
        if (value == StringTable2.GetString2(2121455908)) return FormEnumParsers.CaptionPlacement.BelowEmbedded;
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.CaptionPlacement.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None of the four keys tested here is reused by any other method in this class. Unmatched
    /// input throws, with the input as the exception message.
    /// </summary>
    internal static FormEnumParsers.PostalSymbology ParsePostalSymbology(string value)
    {
        if (value == StringTable2.GetString2(2121455896)) return FormEnumParsers.PostalSymbology.UsCarrier;
        if (value == StringTable2.GetString2(2121455880)) return FormEnumParsers.PostalSymbology.InternationalCarrier;
        if (value == StringTable2.GetString2(2121455971)) return FormEnumParsers.PostalSymbology.SecureSymbol;
        if (value == StringTable2.GetString2(2121455958)) return FormEnumParsers.PostalSymbology.StandardSymbol;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None is tested last, after Once, DataRef and Global, and it uses the same shared table entry
    /// as the other None-producing parsers. DataRef's key is not used elsewhere in this class.
    /// </summary>
    internal static FormEnumParsers.BindingScope ParseBindingScope(string value)
    {
        if (value == StringTable2.GetString2(2122034915)) return FormEnumParsers.BindingScope.Once;
        if (value == StringTable2.GetString2(2121607023)) return FormEnumParsers.BindingScope.DataRef;
        if (value == StringTable2.GetString2(2121795029)) return FormEnumParsers.BindingScope.Global;
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.BindingScope.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The key that yields Open is the same table entry ParseDocumentAccess maps to
    /// DocumentAccess.Open. The same text therefore parses into either type, depending on which
    /// parser the caller picks.
    /// </summary>
    internal static FormEnumParsers.OpenCloseState ParseOpenCloseState(string value)
    {
        if (value == StringTable2.GetString2(2121455947)) return FormEnumParsers.OpenCloseState.Close;
        if (value == StringTable2.GetString2(2122049956)) return FormEnumParsers.OpenCloseState.Open;
        throw new ArgumentException(value);
    }

    // Any value that is not one of the known keywords is treated as "other".
    internal static FormEnumParsers.PresenceState ParsePresenceState(string value)
    {
        // This is the only parser in the class without a throwing fallback. Callers never get an
        // exception for bad text here, so they must test for PresenceState.Other themselves; for
        // example, a misspelt keyword quietly becomes Other.
        if (value == StringTable2.GetString2(2122174105)) return FormEnumParsers.PresenceState.Visible;
        if (value == StringTable2.GetString2(2122283707)) return FormEnumParsers.PresenceState.Hidden;
        if (value == StringTable2.GetString2(2121456055)) return FormEnumParsers.PresenceState.Inactive;
        if (value == StringTable2.GetString2(2121746130)) return FormEnumParsers.PresenceState.Invisible;
        // Other is the last declared member, so its underlying value is 4, and it is the only
        // PresenceState value not tied to a keyword.
        return FormEnumParsers.PresenceState.Other;
    }

    /// <summary>
    /// The ContentArea and PageArea keys are shared with ParseContentScope, and Auto is the shared
    /// Auto entry. The PageEven and PageOdd keys appear only in this method.
    /// </summary>
    internal static FormEnumParsers.PaginationScope ParsePaginationScope(string value)
    {
        if (value == StringTable2.GetString2(2122290328)) return FormEnumParsers.PaginationScope.Auto;
        if (value == StringTable2.GetString2(2121475857)) return FormEnumParsers.PaginationScope.ContentArea;
        if (value == StringTable2.GetString2(2121456038)) return FormEnumParsers.PaginationScope.PageArea;
        if (value == StringTable2.GetString2(2121456021)) return FormEnumParsers.PaginationScope.PageEven;
        if (value == StringTable2.GetString2(2121456004)) return FormEnumParsers.PaginationScope.PageOdd;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests four keys, with None drawn from the shared None entry. Inverted is tested first, but
    /// because each test is an exact whole-string match, the order changes nothing unless two
    /// entries hold the same text.
    /// </summary>
    internal static FormEnumParsers.ButtonStyle ParseButtonStyle(string value)
    {
        if (value == StringTable2.GetString2(2121476026)) return FormEnumParsers.ButtonStyle.Inverted;
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.ButtonStyle.None;
        if (value == StringTable2.GetString2(2122273147)) return FormEnumParsers.ButtonStyle.Outline;
        if (value == StringTable2.GetString2(2121456114)) return FormEnumParsers.ButtonStyle.Push;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Uses the same Disabled, Error and Warning keys as ParseValidationLevel, plus an Ignore key
    /// of its own. Text accepted here as Ignore therefore throws if it is passed to
    /// ParseValidationLevel instead.
    /// </summary>
    internal static FormEnumParsers.ValidationAction ParseValidationAction(string value)
    {
        if (value == StringTable2.GetString2(2122048523)) return FormEnumParsers.ValidationAction.Disabled;
        if (value == StringTable2.GetString2(2122071802)) return FormEnumParsers.ValidationAction.Error;
        if (value == StringTable2.GetString2(2122252511)) return FormEnumParsers.ValidationAction.Ignore;
        if (value == StringTable2.GetString2(2121456125)) return FormEnumParsers.ValidationAction.Warning;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Left and Right keys are those of ParseSide. The Top and Bottom keys are the ones
    /// ParseVerticalAlignment compares ignoring case. Here the comparison is exact, so the same
    /// word in another letter case is accepted by ParseVerticalAlignment but throws in this method.
    /// </summary>
    internal static FormEnumParsers.EdgePlacement ParseEdgePlacement(string value)
    {
        if (value == StringTable2.GetString2(2122288108)) return FormEnumParsers.EdgePlacement.Left;
        if (value == StringTable2.GetString2(2122294075)) return FormEnumParsers.EdgePlacement.Bottom;
        if (value == StringTable2.GetString2(2122315176)) return FormEnumParsers.EdgePlacement.Inline;
        if (value == StringTable2.GetString2(2122294056)) return FormEnumParsers.EdgePlacement.Right;
        if (value == StringTable2.GetString2(2122315037)) return FormEnumParsers.EdgePlacement.Top;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests the same two keys in the same order as ParseRequirement; only the result type differs.
    /// Keeping the two in step means editing both together.
    /// </summary>
    internal static FormEnumParsers.Presence ParsePresence(string value)
    {
        if (value == StringTable2.GetString2(2121978282)) return FormEnumParsers.Presence.Optional;
        if (value == StringTable2.GetString2(2121978299)) return FormEnumParsers.Presence.Required;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Maps each CheckGlyph member to a table string and tests the members in declaration order.
    /// The keys read here are different entries from the ones ParseCheckGlyph compares against, so
    /// the text written and the text accepted are whatever those separate entries hold.
    /// </summary>
    internal static string ToXmlName(FormEnumParsers.CheckGlyph value)
    {
        if (value == FormEnumParsers.CheckGlyph.Default) return StringTable2.GetString2(2122300770);
        if (value == FormEnumParsers.CheckGlyph.Check) return StringTable2.GetString2(2121733225);
        if (value == FormEnumParsers.CheckGlyph.Circle) return StringTable2.GetString2(2121745458);
        if (value == FormEnumParsers.CheckGlyph.Cross) return StringTable2.GetString2(2121733205);
        if (value == FormEnumParsers.CheckGlyph.Diamond) return StringTable2.GetString2(2121755097);
        if (value == FormEnumParsers.CheckGlyph.Square) return StringTable2.GetString2(2121850485);
        if (value == FormEnumParsers.CheckGlyph.Star) return StringTable2.GetString2(2121733185);
        // A value outside the declared members, for example (CheckGlyph)99 produced by a cast,
        // falls through every test and receives the same string as Default. The method therefore
        // never throws.
        return StringTable2.GetString2(2122300770);
    }

    /// <summary>
    /// Square is both the first test and the fallback, so an undefined value such as (CornerShape)7
    /// is written as Square's string. The Square key is the same entry the CheckGlyph overload
    /// returns for CheckGlyph.Square.
    /// </summary>
    internal static string ToXmlName(FormEnumParsers.CornerShape value)
    {
        if (value == FormEnumParsers.CornerShape.Square) return StringTable2.GetString2(2121850485);
        if (value == FormEnumParsers.CornerShape.Round) return StringTable2.GetString2(2121944690);
        return StringTable2.GetString2(2121850485);
    }

    /// <summary>
    /// Accepts seven keywords, one for each CheckGlyph member. Its Square key is the entry shared
    /// with ParseCornerShape, ParseEndCap and ParseLineCap. Unlike ToXmlName, this method has no
    /// default: unknown text throws.
    /// </summary>
    internal static FormEnumParsers.CheckGlyph ParseCheckGlyph(string value)
    {
        if (value == StringTable2.GetString2(2122305335)) return FormEnumParsers.CheckGlyph.Default;
        if (value == StringTable2.GetString2(2122013465)) return FormEnumParsers.CheckGlyph.Check;
        if (value == StringTable2.GetString2(2122169021)) return FormEnumParsers.CheckGlyph.Circle;
        if (value == StringTable2.GetString2(2122032897)) return FormEnumParsers.CheckGlyph.Cross;
        if (value == StringTable2.GetString2(2122157361)) return FormEnumParsers.CheckGlyph.Diamond;
        if (value == StringTable2.GetString2(2122036597)) return FormEnumParsers.CheckGlyph.Square;
        if (value == StringTable2.GetString2(2121456107)) return FormEnumParsers.CheckGlyph.Star;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// ParseEndCap tests the same two keys in the same order, and ParseLineCap adds a Butt key
    /// between them. The three methods return distinct enum types for the same input text.
    /// </summary>
    internal static FormEnumParsers.CornerShape ParseCornerShape(string value)
    {
        if (value == StringTable2.GetString2(2122036597)) return FormEnumParsers.CornerShape.Square;
        if (value == StringTable2.GetString2(2122036489)) return FormEnumParsers.CornerShape.Round;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Exit key is the same table entry that ParseScriptEvent maps to ScriptEvent.Exit.
    /// </summary>
    internal static FormEnumParsers.ButtonAction ParseButtonAction(string value)
    {
        if (value == StringTable2.GetString2(2122068435)) return FormEnumParsers.ButtonAction.Select;
        if (value == StringTable2.GetString2(2121798993)) return FormEnumParsers.ButtonAction.Exit;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests four keys, none of them shared with other parsers here. The member order of the enum
    /// matches the order of the tests.
    /// </summary>
    internal static FormEnumParsers.ValidationTrigger ParseValidationTrigger(string value)
    {
        if (value == StringTable2.GetString2(2121456086)) return FormEnumParsers.ValidationTrigger.UserControl;
        if (value == StringTable2.GetString2(2122274990)) return FormEnumParsers.ValidationTrigger.Always;
        if (value == StringTable2.GetString2(2121456072)) return FormEnumParsers.ValidationTrigger.MultiSelect;
        if (value == StringTable2.GetString2(2121455674)) return FormEnumParsers.ValidationTrigger.OnEntry;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The three keys are unique to this method, and an exact match is required for each.
    /// </summary>
    internal static FormEnumParsers.DataTransferMode ParseDataTransferMode(string value)
    {
        if (value == StringTable2.GetString2(2121455656)) return FormEnumParsers.DataTransferMode.ExportAndImport;
        if (value == StringTable2.GetString2(2121455646)) return FormEnumParsers.DataTransferMode.ExportOnly;
        if (value == StringTable2.GetString2(2121455631)) return FormEnumParsers.DataTransferMode.ImportOnly;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Mirrors ParseCornerShape key for key but returns EndCap. A change to which text means Square
    /// or Round affects all three cap and corner parsers through the shared entries.
    /// </summary>
    internal static FormEnumParsers.EndCap ParseEndCap(string value)
    {
        if (value == StringTable2.GetString2(2122036597)) return FormEnumParsers.EndCap.Square;
        if (value == StringTable2.GetString2(2122036489)) return FormEnumParsers.EndCap.Round;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests nine keywords, one per member, in member order. Parsing the last member, Raised, first
    /// runs eight failed comparisons, each fetching its string from the table. An unknown value
    /// costs nine fetches before the throw.
    /// </summary>
    internal static FormEnumParsers.BorderStyle2 ParseBorderStyle(string value)
    {
        if (value == StringTable2.GetString2(2122290299)) return FormEnumParsers.BorderStyle2.Solid;
        if (value == StringTable2.GetString2(2121455712)) return FormEnumParsers.BorderStyle2.DashDot;
        if (value == StringTable2.GetString2(2121455708)) return FormEnumParsers.BorderStyle2.DashDotDot;
        if (value == StringTable2.GetString2(2122290190)) return FormEnumParsers.BorderStyle2.Dashed;
        if (value == StringTable2.GetString2(2122290177)) return FormEnumParsers.BorderStyle2.Dotted;
        if (value == StringTable2.GetString2(2122026957)) return FormEnumParsers.BorderStyle2.Embossed;
        if (value == StringTable2.GetString2(2121455693)) return FormEnumParsers.BorderStyle2.Etched;
        if (value == StringTable2.GetString2(2121455726)) return FormEnumParsers.BorderStyle2.Lowered;
        if (value == StringTable2.GetString2(2121455802)) return FormEnumParsers.BorderStyle2.Raised;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Uses the same three keys as ParseToggleMode, but matches exactly and puts the input in the
    /// exception message. ParseToggleMode ignores case and throws with a fixed message instead.
    /// </summary>
    internal static FormEnumParsers.ToggleState ParseToggleState(string value)
    {
        if (value == StringTable2.GetString2(2122290328)) return FormEnumParsers.ToggleState.Auto;
        if (value == StringTable2.GetString2(2122275307)) return FormEnumParsers.ToggleState.Off;
        if (value == StringTable2.GetString2(2122275285)) return FormEnumParsers.ToggleState.On;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys; None comes from the shared None entry, and the Host key is unique to this
    /// method.
    /// </summary>
    internal static FormEnumParsers.HostScope ParseHostScope(string value)
    {
        if (value == StringTable2.GetString2(2122052596)) return FormEnumParsers.HostScope.Host;
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.HostScope.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Compares through value.Equals with the shared ignoreCaseComparison, so input in any letter
    /// case of a keyword matches. Because Equals is called on value, a null input throws
    /// NullReferenceException before any key is tested, not the ArgumentException below.
    /// </summary>
    internal static FormEnumParsers.ContentAlignment ParseContentAlignment(string value)
    {
        if (value.Equals(StringTable2.GetString2(2121981756), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.TopLeft;
        if (value.Equals(StringTable2.GetString2(2121455783), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.BottomCenter;
        if (value.Equals(StringTable2.GetString2(2121981721), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.BottomLeft;
        if (value.Equals(StringTable2.GetString2(2121981706), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.BottomRight;
        if (value.Equals(StringTable2.GetString2(2121455770), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.MiddleCenter;
        if (value.Equals(StringTable2.GetString2(2121455757), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.MiddleLeft;
        if (value.Equals(StringTable2.GetString2(2121455870), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.MiddleRight;
        if (value.Equals(StringTable2.GetString2(2121455824), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.TopCenter;
        if (value.Equals(StringTable2.GetString2(2121981738), ignoreCaseComparison)) return FormEnumParsers.ContentAlignment.TopRight;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests Square, Butt and Round. Square and Round are the entries shared with ParseCornerShape
    /// and ParseEndCap, while the Butt key appears only here.
    /// </summary>
    internal static FormEnumParsers.LineCap ParseLineCap(string value)
    {
        if (value == StringTable2.GetString2(2122036597)) return FormEnumParsers.LineCap.Square;
        if (value == StringTable2.GetString2(2122035779)) return FormEnumParsers.LineCap.Butt;
        if (value == StringTable2.GetString2(2122036489)) return FormEnumParsers.LineCap.Round;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The largest parser, with 27 keys, one for each ScriptEvent member, tested in member order.
    /// The underlying value returned equals the zero-based position of the matching test; for
    /// example, the MouseDown test is tenth and MouseDown is 9. An unknown string causes 27 table
    /// fetches before the throw.
    /// </summary>
    internal static FormEnumParsers.ScriptEvent ParseScriptEvent(string value)
    {
        if (value == StringTable2.GetString2(2122043047)) return FormEnumParsers.ScriptEvent.Click;
        if (value == StringTable2.GetString2(2122043066)) return FormEnumParsers.ScriptEvent.Change;
        if (value == StringTable2.GetString2(2121456440)) return FormEnumParsers.ScriptEvent.DocClose;
        if (value == StringTable2.GetString2(2121456423)) return FormEnumParsers.ScriptEvent.DocReady;
        if (value == StringTable2.GetString2(2121455808)) return FormEnumParsers.ScriptEvent.Enter;
        // Uses the same Exit entry as ParseButtonAction, so that text yields ScriptEvent.Exit here
        // and ButtonAction.Exit there.
        if (value == StringTable2.GetString2(2121798993)) return FormEnumParsers.ScriptEvent.Exit;
        if (value == StringTable2.GetString2(2122038591)) return FormEnumParsers.ScriptEvent.Full;
        if (value == StringTable2.GetString2(2121456466)) return FormEnumParsers.ScriptEvent.IndexChange;
        if (value == StringTable2.GetString2(2121971537)) return FormEnumParsers.ScriptEvent.Initialize;
        if (value == StringTable2.GetString2(2121456521)) return FormEnumParsers.ScriptEvent.MouseDown;
        if (value == StringTable2.GetString2(2121456566)) return FormEnumParsers.ScriptEvent.MouseEnter;
        if (value == StringTable2.GetString2(2121456633)) return FormEnumParsers.ScriptEvent.MouseExit;
        if (value == StringTable2.GetString2(2121456585)) return FormEnumParsers.ScriptEvent.MouseUp;
        if (value == StringTable2.GetString2(2121456452)) return FormEnumParsers.ScriptEvent.PostExecute;
        if (value == StringTable2.GetString2(2121456406)) return FormEnumParsers.ScriptEvent.PostOpen;
        if (value == StringTable2.GetString2(2121456617)) return FormEnumParsers.ScriptEvent.PostPrint;
        if (value == StringTable2.GetString2(2121456389)) return FormEnumParsers.ScriptEvent.PostSave;
        if (value == StringTable2.GetString2(2121456500)) return FormEnumParsers.ScriptEvent.PostSign;
        if (value == StringTable2.GetString2(2121456551)) return FormEnumParsers.ScriptEvent.PostSubmit;
        if (value == StringTable2.GetString2(2121456536)) return FormEnumParsers.ScriptEvent.PreExecute;
        if (value == StringTable2.GetString2(2121456183)) return FormEnumParsers.ScriptEvent.PreOpen;
        if (value == StringTable2.GetString2(2121456483)) return FormEnumParsers.ScriptEvent.PrePrint;
        if (value == StringTable2.GetString2(2121456165)) return FormEnumParsers.ScriptEvent.PreSave;
        if (value == StringTable2.GetString2(2121456147)) return FormEnumParsers.ScriptEvent.PreSign;
        if (value == StringTable2.GetString2(2121456601)) return FormEnumParsers.ScriptEvent.PreSubmit;
        if (value == StringTable2.GetString2(2121455820)) return FormEnumParsers.ScriptEvent.Ready;
        if (value == StringTable2.GetString2(2121456129)) return FormEnumParsers.ScriptEvent.ValidationState;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys, both unique to this method. Anything else throws, with the input as the
    /// message.
    /// </summary>
    internal static FormEnumParsers.ReferenceScope ParseReferenceScope(string value)
    {
        if (value == StringTable2.GetString2(2121456247)) return FormEnumParsers.ReferenceScope.RefOnly;
        if (value == StringTable2.GetString2(2121456229)) return FormEnumParsers.ReferenceScope.RefAndDescendents;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Open key is shared with ParseOpenCloseState; the NonInteractive, Protected and ReadOnly
    /// keys are used only here.
    /// </summary>
    internal static FormEnumParsers.DocumentAccess ParseDocumentAccess(string value)
    {
        if (value == StringTable2.GetString2(2122049956)) return FormEnumParsers.DocumentAccess.Open;
        if (value == StringTable2.GetString2(2121456221)) return FormEnumParsers.DocumentAccess.NonInteractive;
        if (value == StringTable2.GetString2(2121456306)) return FormEnumParsers.DocumentAccess.Protected;
        if (value == StringTable2.GetString2(2122049251)) return FormEnumParsers.DocumentAccess.ReadOnly;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Member names such as Lr_tb and Rl_tb are just identifiers. Which member is returned depends
    /// only on the text stored under each key.
    /// </summary>
    internal static FormEnumParsers.LayoutMode ParseLayoutMode(string value)
    {
        if (value == StringTable2.GetString2(2122288415)) return FormEnumParsers.LayoutMode.Position;
        if (value == StringTable2.GetString2(2122170427)) return FormEnumParsers.LayoutMode.Lr_tb;
        if (value == StringTable2.GetString2(2122031516)) return FormEnumParsers.LayoutMode.Rl_tb;
        if (value == StringTable2.GetString2(2122044420)) return FormEnumParsers.LayoutMode.Row;
        if (value == StringTable2.GetString2(2122284470)) return FormEnumParsers.LayoutMode.Table;
        if (value == StringTable2.GetString2(2122031496)) return FormEnumParsers.LayoutMode.Tb;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys: the shared None entry and a Pair key used only here.
    /// </summary>
    internal static FormEnumParsers.PairingMode ParsePairingMode(string value)
    {
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.PairingMode.None;
        if (value == StringTable2.GetString2(2121456290)) return FormEnumParsers.PairingMode.Pair;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The All key is the same entry ParseSelectionMode maps to SelectionMode.All.
    /// </summary>
    internal static FormEnumParsers.TextUnit ParseTextUnit(string value)
    {
        if (value == StringTable2.GetString2(2122075654)) return FormEnumParsers.TextUnit.All;
        if (value == StringTable2.GetString2(2121606454)) return FormEnumParsers.TextUnit.Word;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Normal key is shared with ParseFontWeight, so the same text parses to FontSlant.Normal
    /// or FontWeight.Normal depending on the parser called.
    /// </summary>
    internal static FormEnumParsers.FontSlant ParseFontSlant(string value)
    {
        if (value == StringTable2.GetString2(2122276701)) return FormEnumParsers.FontSlant.Normal;
        if (value == StringTable2.GetString2(2122315203)) return FormEnumParsers.FontSlant.Italic;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys; Normal is shared with ParseFontSlant, and the Bold key is unique to this
    /// method.
    /// </summary>
    internal static FormEnumParsers.FontWeight ParseFontWeight(string value)
    {
        if (value == StringTable2.GetString2(2122276701)) return FormEnumParsers.FontWeight.Normal;
        if (value == StringTable2.GetString2(2122315233)) return FormEnumParsers.FontWeight.Bold;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys, each compared exactly. Unknown text throws, with the input as the message.
    /// </summary>
    internal static FormEnumParsers.ResourceKind ParseResourceKind(string value)
    {
        if (value == StringTable2.GetString2(2122283613)) return FormEnumParsers.ResourceKind.Link;
        if (value == StringTable2.GetString2(2122065264)) return FormEnumParsers.ResourceKind.Embed;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Accepts the shared None entry plus the ContentArea and PageArea entries from
    /// ParsePaginationScope. Text that means PageEven, PageOdd or Auto there throws here.
    /// </summary>
    internal static FormEnumParsers.ContentScope ParseContentScope(string value)
    {
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.ContentScope.None;
        if (value == StringTable2.GetString2(2121475857)) return FormEnumParsers.ContentScope.ContentArea;
        if (value == StringTable2.GetString2(2121456038)) return FormEnumParsers.ContentScope.PageArea;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Include and Exclude are unique keys, and All is the entry shared with ParseTextUnit.
    /// </summary>
    internal static FormEnumParsers.SelectionMode ParseSelectionMode(string value)
    {
        if (value == StringTable2.GetString2(2121456301)) return FormEnumParsers.SelectionMode.Include;
        if (value == StringTable2.GetString2(2122075654)) return FormEnumParsers.SelectionMode.All;
        if (value == StringTable2.GetString2(2121456283)) return FormEnumParsers.SelectionMode.Exclude;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The case-insensitive counterpart of ParseToggleState over the same three keys. Its exception
    /// message is a fixed table string rather than value, so the rejected text is not carried in
    /// the exception; ParseTextAlignment throws with that same fixed entry. A null value throws
    /// NullReferenceException from value.Equals.
    /// </summary>
    internal static FormEnumParsers.ToggleMode ParseToggleMode(string value)
    {
        if (value.Equals(StringTable2.GetString2(2122290328), ignoreCaseComparison)) return FormEnumParsers.ToggleMode.Auto;
        if (value.Equals(StringTable2.GetString2(2122275307), ignoreCaseComparison)) return FormEnumParsers.ToggleMode.Off;
        if (value.Equals(StringTable2.GetString2(2122275285), ignoreCaseComparison)) return FormEnumParsers.ToggleMode.On;
        throw new ArgumentException(StringTable2.GetString2(2122293749));
    }

    /// <summary>
    /// The Any key is the entry shared with ParseParityFilter and ParsePageSelection. Blank and
    /// NotBlank are unique to this method.
    /// </summary>
    internal static FormEnumParsers.EmptinessFilter ParseEmptinessFilter(string value)
    {
        if (value == StringTable2.GetString2(2122253051)) return FormEnumParsers.EmptinessFilter.Any;
        if (value == StringTable2.GetString2(2122148941)) return FormEnumParsers.EmptinessFilter.Blank;
        if (value == StringTable2.GetString2(2121456265)) return FormEnumParsers.EmptinessFilter.NotBlank;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Any is the shared Any entry, Even is the entry ParseSide uses, and the Odd key appears only
    /// here.
    /// </summary>
    internal static FormEnumParsers.ParityFilter ParseParityFilter(string value)
    {
        if (value == StringTable2.GetString2(2122253051)) return FormEnumParsers.ParityFilter.Any;
        if (value == StringTable2.GetString2(2122296878)) return FormEnumParsers.ParityFilter.Even;
        if (value == StringTable2.GetString2(2122296868)) return FormEnumParsers.ParityFilter.Odd;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The First key is shared with ParseNavigationDirection and Any with the other filter parsers.
    /// Last, Only and Rest are unique to this method.
    /// </summary>
    internal static FormEnumParsers.PageSelection ParsePageSelection(string value)
    {
        if (value == StringTable2.GetString2(2122253051)) return FormEnumParsers.PageSelection.Any;
        if (value == StringTable2.GetString2(2122286539)) return FormEnumParsers.PageSelection.First;
        if (value == StringTable2.GetString2(2122254919)) return FormEnumParsers.PageSelection.Last;
        if (value == StringTable2.GetString2(2121979184)) return FormEnumParsers.PageSelection.Only;
        if (value == StringTable2.GetString2(2122286135)) return FormEnumParsers.PageSelection.Rest;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests three keys, all unique to this method and all requiring an exact match.
    /// </summary>
    internal static FormEnumParsers.PrintingMode ParsePrintingMode(string value)
    {
        if (value == StringTable2.GetString2(2121456376)) return FormEnumParsers.PrintingMode.OrderedOccurrence;
        if (value == StringTable2.GetString2(2121456336)) return FormEnumParsers.PrintingMode.DuplexPaginated;
        if (value == StringTable2.GetString2(2121456326)) return FormEnumParsers.PrintingMode.SimplexPaginated;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests six keys ignoring case, reusing the Left and Right entries that the exact-match
    /// parsers use. TextAlignment.Default is never returned here. Unknown text throws with the
    /// fixed message that ParseToggleMode also uses, not with the input.
    /// </summary>
    internal static FormEnumParsers.TextAlignment ParseTextAlignment(string value)
    {
        if (value.Equals(StringTable2.GetString2(2122288108), ignoreCaseComparison)) return FormEnumParsers.TextAlignment.Left;
        if (value.Equals(StringTable2.GetString2(2122294453), ignoreCaseComparison)) return FormEnumParsers.TextAlignment.Center;
        if (value.Equals(StringTable2.GetString2(2122311781), ignoreCaseComparison)) return FormEnumParsers.TextAlignment.Justify;
        if (value.Equals(StringTable2.GetString2(2121730920), ignoreCaseComparison)) return FormEnumParsers.TextAlignment.JustifyAll;
        if (value.Equals(StringTable2.GetString2(2121730905), ignoreCaseComparison)) return FormEnumParsers.TextAlignment.Radix;
        if (value.Equals(StringTable2.GetString2(2122294056), ignoreCaseComparison)) return FormEnumParsers.TextAlignment.Right;
        throw new ArgumentException(StringTable2.GetString2(2122293749));
    }

    /// <summary>
    /// Tests three keys ignoring case. VerticalAlignment2.Default is never produced, and unlike
    /// ParseTextAlignment this method puts the rejected input in the exception message.
    /// </summary>
    internal static FormEnumParsers.VerticalAlignment2 ParseVerticalAlignment(string value)
    {
        if (value.Equals(StringTable2.GetString2(2122315037), ignoreCaseComparison)) return FormEnumParsers.VerticalAlignment2.Top;
        if (value.Equals(StringTable2.GetString2(2122294075), ignoreCaseComparison)) return FormEnumParsers.VerticalAlignment2.Bottom;
        if (value.Equals(StringTable2.GetString2(2122254775), ignoreCaseComparison)) return FormEnumParsers.VerticalAlignment2.Middle;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests six keys, all unique to this method, in member order.
    /// </summary>
    internal static FormEnumParsers.HatchPattern ParseHatchPattern(string value)
    {
        if (value == StringTable2.GetString2(2121456957)) return FormEnumParsers.HatchPattern.CrossHatch;
        if (value == StringTable2.GetString2(2121456942)) return FormEnumParsers.HatchPattern.CrossDiagonal;
        if (value == StringTable2.GetString2(2121456898)) return FormEnumParsers.HatchPattern.DiagonalLeft;
        if (value == StringTable2.GetString2(2121457013)) return FormEnumParsers.HatchPattern.DiagonalRight;
        if (value == StringTable2.GetString2(2122284514)) return FormEnumParsers.HatchPattern.Vertical;
        if (value == StringTable2.GetString2(2122284497)) return FormEnumParsers.HatchPattern.Horizontal;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys; anything else throws.
    /// </summary>
    internal static FormEnumParsers.ScaleAnchor ParseScaleAnchor(string value)
    {
        if (value == StringTable2.GetString2(2121457001)) return FormEnumParsers.ScaleAnchor.ToEdge;
        if (value == StringTable2.GetString2(2121456982)) return FormEnumParsers.ScaleAnchor.ToCenter;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Clear key is shared nowhere else in this class, and the Sign and Verify keys are
    /// likewise unique to this method.
    /// </summary>
    internal static FormEnumParsers.SignatureAction ParseSignatureAction(string value)
    {
        if (value == StringTable2.GetString2(2121456965)) return FormEnumParsers.SignatureAction.Sign;
        if (value == StringTable2.GetString2(2122293296)) return FormEnumParsers.SignatureAction.Clear;
        if (value == StringTable2.GetString2(2121457072)) return FormEnumParsers.SignatureAction.Verify;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Manual is tested before the shared Auto entry. The order changes nothing unless the two
    /// entries hold the same text.
    /// </summary>
    internal static FormEnumParsers.RecalculationMode ParseRecalculationMode(string value)
    {
        if (value == StringTable2.GetString2(2122031975)) return FormEnumParsers.RecalculationMode.Manual;
        if (value == StringTable2.GetString2(2122290328)) return FormEnumParsers.RecalculationMode.Auto;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Name key is the same entry ParseTooltipSource maps to TooltipSource.Name, and None is
    /// the shared None entry.
    /// </summary>
    internal static FormEnumParsers.ReferenceMode ParseReferenceMode(string value)
    {
        if (value == StringTable2.GetString2(2122316006)) return FormEnumParsers.ReferenceMode.Name;
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.ReferenceMode.None;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests three keys, unique to this method, in member order.
    /// </summary>
    internal static FormEnumParsers.ItemGroupKind ParseItemGroupKind(string value)
    {
        if (value == StringTable2.GetString2(2121457085)) return FormEnumParsers.ItemGroupKind.Ordered;
        if (value == StringTable2.GetString2(2121457067)) return FormEnumParsers.ItemGroupKind.Choice;
        if (value == StringTable2.GetString2(2121457048)) return FormEnumParsers.ItemGroupKind.Unordered;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests six keys, each used only here, in member order.
    /// </summary>
    internal static FormEnumParsers.SubmitFormat ParseSubmitFormat(string value)
    {
        if (value == StringTable2.GetString2(2121654115)) return FormEnumParsers.SubmitFormat.Xdp;
        if (value == StringTable2.GetString2(2121457032)) return FormEnumParsers.SubmitFormat.Formdata;
        if (value == StringTable2.GetString2(2122317140)) return FormEnumParsers.SubmitFormat.Pdf;
        if (value == StringTable2.GetString2(2121457143)) return FormEnumParsers.SubmitFormat.Urlencoded;
        if (value == StringTable2.GetString2(2121457128)) return FormEnumParsers.SubmitFormat.Xfd;
        if (value == StringTable2.GetString2(2122300674)) return FormEnumParsers.SubmitFormat.Xml;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests seven keys in member order. First, Left and Right reuse entries from
    /// ParsePageSelection and ParseSide, so that text also parses in those methods.
    /// </summary>
    internal static FormEnumParsers.NavigationDirection ParseNavigationDirection(string value)
    {
        if (value == StringTable2.GetString2(2122283602)) return FormEnumParsers.NavigationDirection.Next;
        if (value == StringTable2.GetString2(2122032596)) return FormEnumParsers.NavigationDirection.Back;
        if (value == StringTable2.GetString2(2121457106)) return FormEnumParsers.NavigationDirection.Down;
        if (value == StringTable2.GetString2(2122286539)) return FormEnumParsers.NavigationDirection.First;
        if (value == StringTable2.GetString2(2122288108)) return FormEnumParsers.NavigationDirection.Left;
        if (value == StringTable2.GetString2(2122294056)) return FormEnumParsers.NavigationDirection.Right;
        if (value == StringTable2.GetString2(2121457117)) return FormEnumParsers.NavigationDirection.Up;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests the same keys as ParseValidationAction without Ignore, in a different order. Because
    /// each test is an exact match, the order changes nothing unless two entries hold identical
    /// text.
    /// </summary>
    internal static FormEnumParsers.ValidationLevel ParseValidationLevel(string value)
    {
        if (value == StringTable2.GetString2(2121456125)) return FormEnumParsers.ValidationLevel.Warning;
        if (value == StringTable2.GetString2(2122048523)) return FormEnumParsers.ValidationLevel.Disabled;
        if (value == StringTable2.GetString2(2122071802)) return FormEnumParsers.ValidationLevel.Error;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Identical in keys and order to ParsePresence; only the returned enum type differs.
    /// </summary>
    internal static FormEnumParsers.Requirement ParseRequirement(string value)
    {
        if (value == StringTable2.GetString2(2121978282)) return FormEnumParsers.Requirement.Optional;
        if (value == StringTable2.GetString2(2121978299)) return FormEnumParsers.Requirement.Required;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None is the shared None entry, and the Base64 and Package keys are used only here.
    /// </summary>
    internal static FormEnumParsers.ContentEncoding ParseContentEncoding(string value)
    {
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.ContentEncoding.None;
        if (value == StringTable2.GetString2(2122055972)) return FormEnumParsers.ContentEncoding.Base64;
        if (value == StringTable2.GetString2(2122277053)) return FormEnumParsers.ContentEncoding.Package;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys; the Import and Remerge entries are unique to this method.
    /// </summary>
    internal static FormEnumParsers.DataMergeAction ParseDataMergeAction(string value)
    {
        if (value == StringTable2.GetString2(2121979154)) return FormEnumParsers.DataMergeAction.Import;
        if (value == StringTable2.GetString2(2121457094)) return FormEnumParsers.DataMergeAction.Remerge;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests three keys in member order, each unique to this method.
    /// </summary>
    internal static FormEnumParsers.ExecutionSide ParseExecutionSide(string value)
    {
        if (value == StringTable2.GetString2(2121456692)) return FormEnumParsers.ExecutionSide.Client;
        if (value == StringTable2.GetString2(2122033848)) return FormEnumParsers.ExecutionSide.Both;
        if (value == StringTable2.GetString2(2121456673)) return FormEnumParsers.ExecutionSide.Server;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests five keys in member order. None is the shared entry; Fit, Actual, Height and Width
    /// appear only here.
    /// </summary>
    internal static FormEnumParsers.ImageScaling ParseImageScaling(string value)
    {
        if (value == StringTable2.GetString2(2121456686)) return FormEnumParsers.ImageScaling.Fit;
        if (value == StringTable2.GetString2(2121456664)) return FormEnumParsers.ImageScaling.Actual;
        if (value == StringTable2.GetString2(2122288127)) return FormEnumParsers.ImageScaling.Height;
        if (value == StringTable2.GetString2(2122314682)) return FormEnumParsers.ImageScaling.None;
        if (value == StringTable2.GetString2(2122288559)) return FormEnumParsers.ImageScaling.Width;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys; anything else throws, with the input as the message.
    /// </summary>
    internal static FormEnumParsers.FieldRole ParseFieldRole(string value)
    {
        if (value == StringTable2.GetString2(2121456645)) return FormEnumParsers.FieldRole.Filler;
        if (value == StringTable2.GetString2(2121456754)) return FormEnumParsers.FieldRole.Author;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Tests two keys, each compared exactly, so a value in another letter case throws.
    /// </summary>
    internal static FormEnumParsers.PageOrientation ParsePageOrientation(string value)
    {
        if (value == StringTable2.GetString2(2122026601)) return FormEnumParsers.PageOrientation.Portrait;
        if (value == StringTable2.GetString2(2122026584)) return FormEnumParsers.PageOrientation.Landscape;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Custom, Caption and ToolTip are unique keys, and Name is the entry shared with
    /// ParseReferenceMode.
    /// </summary>
    internal static FormEnumParsers.TooltipSource ParseTooltipSource(string value)
    {
        if (value == StringTable2.GetString2(2121877306)) return FormEnumParsers.TooltipSource.Custom;
        if (value == StringTable2.GetString2(2122044156)) return FormEnumParsers.TooltipSource.Caption;
        if (value == StringTable2.GetString2(2122316006)) return FormEnumParsers.TooltipSource.Name;
        if (value == StringTable2.GetString2(2121456767)) return FormEnumParsers.TooltipSource.ToolTip;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Compares ignoring case through ignoreCaseComparison, so a null value throws
    /// NullReferenceException from value.Equals rather than ArgumentException. All four keys are
    /// unique to this method.
    /// </summary>
    internal static FormEnumParsers.FlowDirection ParseFlowDirection(string value)
    {
        if (value.Equals(StringTable2.GetString2(2121456749), ignoreCaseComparison)) return FormEnumParsers.FlowDirection.ToRight;
        if (value.Equals(StringTable2.GetString2(2121456731), ignoreCaseComparison)) return FormEnumParsers.FlowDirection.ToBottom;
        if (value.Equals(StringTable2.GetString2(2121456714), ignoreCaseComparison)) return FormEnumParsers.FlowDirection.ToLeft;
        if (value.Equals(StringTable2.GetString2(2121456823), ignoreCaseComparison)) return FormEnumParsers.FlowDirection.ToTop;
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Members take implicit values 0 to 6 in declaration order. Inserting or reordering a member
    /// shifts the number of every later member, which matters wherever a value is stored or cast as
    /// an integer.
    /// </summary>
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

    internal enum CaptionPlacement
    {
        Below,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None,
    }

    internal enum PaginationScope
    {
        Auto,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd,
    }

    internal enum HatchPattern
    {
        CrossHatch,
        CrossDiagonal,
        DiagonalLeft,
        DiagonalRight,
        Vertical,
        Horizontal,
    }

    internal enum DataTransferMode
    {
        ExportAndImport,
        ExportOnly,
        ImportOnly,
    }

    internal enum HostScope
    {
        Host,
        None,
    }

    internal enum LayoutMode
    {
        Position,
        Lr_tb,
        Rl_tb,
        Row,
        Table,
        Tb,
    }

    internal enum LineCap
    {
        Square,
        Butt,
        Round,
    }

    internal enum ValidationLevel
    {
        Warning,
        Disabled,
        Error,
    }

    internal enum ButtonAction
    {
        Select,
        Exit,
    }

    internal enum ResourceKind
    {
        Link,
        Embed,
    }

    internal enum ContentEncoding
    {
        None,
        Base64,
        Package,
    }

    /// <summary>
    /// Declaration order matches the order of tests in ParseScriptEvent, which keeps each member's
    /// number equal to the position of its test.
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

    internal enum DocumentAccess
    {
        Open,
        NonInteractive,
        Protected,
        ReadOnly,
    }

    /// <summary>
    /// Values run from None = 0 to Auto = 4 and follow the order of tests in ParseChecksumMode.
    /// </summary>
    internal enum ChecksumMode
    {
        None,
        _1mod10,
        _1mod10_1mod11,
        _2mod10,
        Auto,
    }

    internal enum ExecutionSide
    {
        Client,
        Both,
        Server,
    }

    internal enum Side
    {
        Even,
        Left,
        Right,
    }

    /// <summary>
    /// Has the same members as ToggleMode but is a separate type, so values of one cannot be
    /// assigned to the other without a cast.
    /// </summary>
    internal enum ToggleState
    {
        Auto,
        Off,
        On,
    }

    internal enum EdgePlacement
    {
        Left,
        Bottom,
        Inline,
        Right,
        Top,
    }

    internal enum ParityFilter
    {
        Any,
        Even,
        Odd,
    }

    /// <summary>
    /// Shares its member order with EndCap, so Square is 0 and Round is 1 in both types.
    /// </summary>
    internal enum CornerShape
    {
        Square,
        Round,
    }

    internal enum TextUnit
    {
        All,
        Word,
    }

    internal enum ToggleMode
    {
        Auto,
        Off,
        On,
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

    internal enum TooltipSource
    {
        Custom,
        Caption,
        Name,
        ToolTip,
    }

    internal enum ItemGroupKind
    {
        Ordered,
        Choice,
        Unordered,
    }

    internal enum PairingMode
    {
        None,
        Pair,
    }

    /// <summary>
    /// Has the same members and numbering as Requirement, with Optional as 0 and Required as 1.
    /// </summary>
    internal enum Presence
    {
        Optional,
        Required,
    }

    internal enum ContentAlignment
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

    internal enum ButtonStyle
    {
        Inverted,
        None,
        Outline,
        Push,
    }

    internal enum SelectionMode
    {
        Include,
        All,
        Exclude,
    }

    internal enum OpenCloseState
    {
        Close,
        Open,
    }

    internal enum FontSlant
    {
        Normal,
        Italic,
    }

    internal enum PrintingMode
    {
        OrderedOccurrence,
        DuplexPaginated,
        SimplexPaginated,
    }

    internal enum Requirement
    {
        Optional,
        Required,
    }

    internal enum ValidationAction
    {
        Disabled,
        Error,
        Ignore,
        Warning,
    }

    internal enum ReferenceMode
    {
        Name,
        None,
    }

    internal enum PageSelection
    {
        Any,
        First,
        Last,
        Only,
        Rest,
    }

    internal enum ValidationTrigger
    {
        UserControl,
        Always,
        MultiSelect,
        OnEntry,
    }

    internal enum PresenceState
    {
        Visible,
        Hidden,
        Inactive,
        Invisible,
        /// <summary>
        /// Produced only by the fallback in ParsePresenceState, for input matching none of the four
        /// keys.
        /// </summary>
        Other,
    }

    internal enum SignatureAction
    {
        Sign,
        Clear,
        Verify,
    }

    internal enum TextAlignment
    {
        Left,
        Center,
        Justify,
        JustifyAll,
        Radix,
        Right,
        /// <summary>
        /// No method in this class returns Default; a TextAlignment holds it only if other code
        /// assigns it directly or relies on it as a stored value.
        /// </summary>
        Default,
    }

    internal enum DataMergeAction
    {
        Import,
        Remerge,
    }

    internal enum ContentScope
    {
        None,
        ContentArea,
        PageArea,
    }

    internal enum FieldRole
    {
        Filler,
        Author,
    }

    internal enum PageOrientation
    {
        Portrait,
        Landscape,
    }

    internal enum FontWeight
    {
        Normal,
        Bold,
    }

    internal enum ScaleAnchor
    {
        ToEdge,
        ToCenter,
    }

    internal enum ImageScaling
    {
        Fit,
        Actual,
        Height,
        None,
        Width,
    }

    internal enum EndCap
    {
        Square,
        Round,
    }

    internal enum ReferenceScope
    {
        RefOnly,
        RefAndDescendents,
    }

    internal enum EmptinessFilter
    {
        Any,
        Blank,
        NotBlank,
    }

    internal enum BindingScope
    {
        Once,
        DataRef,
        Global,
        None,
    }

    internal enum PostalSymbology
    {
        UsCarrier,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol,
    }

    internal enum FlowDirection
    {
        ToRight,
        ToBottom,
        ToLeft,
        ToTop,
    }

    internal enum RecalculationMode
    {
        Manual,
        Auto,
    }

    internal enum CompressionMode2
    {
        None,
        FlateCompress,
    }

    internal enum VerticalAlignment2
    {
        Top,
        Bottom,
        Middle,
        /// <summary>
        /// ParseVerticalAlignment never returns Default, so it appears only if other code sets it.
        /// </summary>
        Default,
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

    internal enum CheckGlyph
    {
        /// <summary>
        /// Default, value 0, is also what ToXmlName writes for any CheckGlyph value outside the
        /// declared members.
        /// </summary>
        Default,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star,
    }
}
