/*
 * Converts strings to the enum types nested at the end of this class, and converts two of those
 * enums back to strings. Each Parse method fetches one string per enum member from
 * StringTable.bbaj by integer key, tests the input against those strings in source order, and
 * returns the member of the first match. Unmatched input throws ArgumentException, except in
 * ParseVisibilityState, which returns Other. Most parsers compare with the ordinal, case-sensitive
 * string ==. Five parsers call value.Equals with the shared static comparison field, so they
 * ignore case. GetMarkerName and GetCornerName go the other way, from an enum value to a table
 * string, through a switch.
 */
using System;

/// <summary>
/// Has no instance state: every method is static and reads only its argument, StringTable.bbaj and
/// the static comparison field. Callers can therefore use the methods in any order. The enums are
/// nested, so outside code names them as ValueParser.PageSide and so on.
/// </summary>
internal sealed class ValueParser
{
    /// <summary>
    /// Read only by ParseAnchorPosition, ParseSpellCheckMode, ParseTextAlignment,
    /// ParseVerticalAlignment and ParseMoveDirection, which use it to match case-insensitively with
    /// invariant-culture rules. The field is static and not readonly, so assigning it anywhere
    /// changes how all five of those methods match.
    /// </summary>
    private static StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;

    /// <summary>
    /// Matches exactly against three keys. The Left and Right keys are the same ones
    /// ParseLabelPosition and ParseNavigationDirection use, and the Even key is the one
    /// ParsePageParity uses. Changing a key here does not change those methods.
    /// </summary>
    internal static PageSide ParsePageSide(string value)
    {
        if (value == StringTable.bbaj(1815054456))
        {
            return PageSide.Even;
        }
        if (value == StringTable.bbaj(1815063994))
        {
            return PageSide.Left;
        }
        if (value == StringTable.bbaj(1815053694))
        {
            return PageSide.Right;
        }
        // Reached by any input that matches none of the keys, including a string that differs from
        // a valid one only in case. The rejected input becomes the exception message.
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Five branches, tested in order; the first equal table string wins. The None key is shared
    /// with several other parsers, and the Auto key with ParsePageBoxScope, ParseToggleState,
    /// ParseResetMode and ParseSpellCheckMode.
    /// </summary>
    internal static ChecksumMethod ParseChecksumMethod(string value)
    {
        if (value == StringTable.bbaj(1815074284))
        {
            return ChecksumMethod.None;
        }
        if (value == StringTable.bbaj(1814230429))
        {
            return ChecksumMethod.Mod10;
        }
        if (value == StringTable.bbaj(1814230126))
        {
            // The member name begins with an underscore because a C# identifier cannot start with
            // a digit. The name is used here as it stands.
            return ChecksumMethod._1mod10_1mod11;
        }
        if (value == StringTable.bbaj(1814230138))
        {
            return ChecksumMethod.Mod10Weighted;
        }
        if (value == StringTable.bbaj(1815065294))
        {
            return ChecksumMethod.Auto;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two-way choice. Anything other than the None or FlateCompress strings throws, so an empty
    /// string is rejected rather than treated as None.
    /// </summary>
    internal static StreamFilter ParseStreamFilter(string value)
    {
        if (value == StringTable.bbaj(1815074284))
        {
            return StreamFilter.None;
        }
        if (value == StringTable.bbaj(1814230095))
        {
            return StreamFilter.FlateCompress;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The branches are tested in the same order as the enum declares its members. That order
    /// affects only which table lookups run, because each branch returns on its own distinct key.
    /// </summary>
    internal static IconPlacement ParseIconPlacement(string value)
    {
        if (value == StringTable.bbaj(1814794167))
        {
            return IconPlacement.Below;
        }
        if (value == StringTable.bbaj(1814794171))
        {
            return IconPlacement.Above;
        }
        if (value == StringTable.bbaj(1814230107))
        {
            return IconPlacement.AboveEmbedded;
        }
        if (value == StringTable.bbaj(1814230071))
        {
            return IconPlacement.BelowEmbedded;
        }
        if (value == StringTable.bbaj(1815074284))
        {
            return IconPlacement.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Four exact-match branches. Every one of these keys is used only in this method.
    /// </summary>
    internal static PostalSymbology ParsePostalSymbology(string value)
    {
        if (value == StringTable.bbaj(1814230019))
        {
            return PostalSymbology.UsCarrier;
        }
        if (value == StringTable.bbaj(1814230035))
        {
            return PostalSymbology.InternationalCarrier;
        }
        if (value == StringTable.bbaj(1814230262))
        {
            return PostalSymbology.SecureSymbol;
        }
        if (value == StringTable.bbaj(1814230213))
        {
            return PostalSymbology.StandardSymbol;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The None branch is tested last. Its key is the same None key ParseChecksumMethod,
    /// ParseStreamFilter and others use, so the same text maps to None in each of them.
    /// </summary>
    internal static ScriptRunMode ParseScriptRunMode(string value)
    {
        if (value == StringTable.bbaj(1814791965))
        {
            return ScriptRunMode.Once;
        }
        if (value == StringTable.bbaj(1814363111))
        {
            return ScriptRunMode.DataRef;
        }
        if (value == StringTable.bbaj(1814568597))
        {
            return ScriptRunMode.Global;
        }
        if (value == StringTable.bbaj(1815074284))
        {
            return ScriptRunMode.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Open key here is the one ParseAccessLevel uses for AccessLevel.Open. Any other string,
    /// such as a differently cased Open, throws.
    /// </summary>
    internal static PanelState ParsePanelState(string value)
    {
        if (value == StringTable.bbaj(1814230238))
        {
            return PanelState.Close;
        }
        if (value == StringTable.bbaj(1814810175))
        {
            return PanelState.Open;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The only parser here that never throws for an unknown string. Empty or unrecognised text
    /// falls through all four tests and comes back as VisibilityState.Other.
    /// </summary>
    internal static VisibilityState ParseVisibilityState(string value)
    {
        if (value == StringTable.bbaj(1814948047))
        {
            return VisibilityState.Visible;
        }
        if (value == StringTable.bbaj(1815043309))
        {
            return VisibilityState.Hidden;
        }
        if (value == StringTable.bbaj(1814230178))
        {
            return VisibilityState.Inactive;
        }
        if (value == StringTable.bbaj(1814518344))
        {
            return VisibilityState.Invisible;
        }
        // Other is produced only by this fallthrough; no table key maps to it.
        return VisibilityState.Other;
    }

    /// <summary>
    /// The ContentArea and PageArea keys are shared with ParseSelectionScope, and the Auto key with
    /// the other Auto parsers.
    /// </summary>
    internal static PageBoxScope ParsePageBoxScope(string value)
    {
        if (value == StringTable.bbaj(1815065294))
        {
            return PageBoxScope.Auto;
        }
        if (value == StringTable.bbaj(1814230584))
        {
            return PageBoxScope.ContentArea;
        }
        if (value == StringTable.bbaj(1814230197))
        {
            return PageBoxScope.PageArea;
        }
        if (value == StringTable.bbaj(1814230148))
        {
            return PageBoxScope.PageEven;
        }
        if (value == StringTable.bbaj(1814230167))
        {
            return PageBoxScope.PageOdd;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Four members, checked in enum order. The None key here is the common None key.
    /// </summary>
    internal static ButtonStyle ParseButtonStyle(string value)
    {
        if (value == StringTable.bbaj(1814230689))
        {
            return ButtonStyle.Inverted;
        }
        if (value == StringTable.bbaj(1815074284))
        {
            return ButtonStyle.None;
        }
        if (value == StringTable.bbaj(1815050029))
        {
            return ButtonStyle.Outline;
        }
        if (value == StringTable.bbaj(1814230169))
        {
            return ButtonStyle.Push;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Uses the same Disabled, Error and Warning keys as ParseValidationLevel but adds Ignore. The
    /// enum values also differ: Warning is 3 here and 0 in ValidationLevel, so casting one enum to
    /// the other by number changes the meaning.
    /// </summary>
    internal static ValidationAlert ParseValidationAlert(string value)
    {
        if (value == StringTable.bbaj(1814806886))
        {
            return ValidationAlert.Disabled;
        }
        if (value == StringTable.bbaj(1814828832))
        {
            return ValidationAlert.Error;
        }
        if (value == StringTable.bbaj(1815029385))
        {
            return ValidationAlert.Ignore;
        }
        if (value == StringTable.bbaj(1814229868))
        {
            return ValidationAlert.Warning;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Five exact-match positions. Left, Right, Top and Bottom share keys with ParsePageSide,
    /// ParseNavigationDirection and ParseVerticalAlignment.
    /// </summary>
    internal static LabelPosition ParseLabelPosition(string value)
    {
        if (value == StringTable.bbaj(1815063994))
        {
            return LabelPosition.Left;
        }
        if (value == StringTable.bbaj(1815053677))
        {
            return LabelPosition.Bottom;
        }
        if (value == StringTable.bbaj(1815073790))
        {
            return LabelPosition.Inline;
        }
        if (value == StringTable.bbaj(1815053694))
        {
            return LabelPosition.Right;
        }
        if (value == StringTable.bbaj(1815073611))
        {
            return LabelPosition.Top;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Same two keys as ParseRequirementLevel. Both enums declare Optional = 0 and Required = 1, so
    /// their numeric values line up.
    /// </summary>
    internal static ObligationLevel ParseObligationLevel(string value)
    {
        if (value == StringTable.bbaj(1814754355))
        {
            return ObligationLevel.Optional;
        }
        if (value == StringTable.bbaj(1814754336))
        {
            return ObligationLevel.Required;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Turns a MarkerStyle into a name, the reverse of ParseMarkerStyle. Its keys are not the ones
    /// ParseMarkerStyle matches on, so editing the keys in one method does not carry over to the
    /// other.
    /// </summary>
    internal static string GetMarkerName(MarkerStyle value)
    {
        switch (value)
        {
            case MarkerStyle.Default:
                // The same key is returned by the default branch below. Default and any value
                // outside the declared members give the same string: for example, (MarkerStyle)9
                // returns this one.
                return StringTable.bbaj(1815059252);
            case MarkerStyle.Check:
                return StringTable.bbaj(1814506757);
            case MarkerStyle.Circle:
                return StringTable.bbaj(1814519080);
            case MarkerStyle.Cross:
                return StringTable.bbaj(1814506761);
            case MarkerStyle.Diamond:
                return StringTable.bbaj(1814514325);
            case MarkerStyle.Square:
                // This key is also the one GetCornerName returns for Square.
                return StringTable.bbaj(1814623481);
            case MarkerStyle.Star:
                return StringTable.bbaj(1814506781);
            // Handles numeric values that are not declared members, so the method returns a string
            // for every input and never throws.
            default:
                return StringTable.bbaj(1815059252);
        }
    }

    /// <summary>
    /// Only Round gets its own string. Square and every undeclared value, such as (CornerStyle)5,
    /// share the first branch.
    /// </summary>
    internal static string GetCornerName(CornerStyle value)
    {
        switch (value)
        {
            // Square and default are stacked on one return, so no other branch is needed for
            // out-of-range values.
            case CornerStyle.Square:
            default:
                return StringTable.bbaj(1814623481);
            case CornerStyle.Round:
                return StringTable.bbaj(1814717899);
        }
    }

    /// <summary>
    /// Seven exact-match branches. The Square key is the one ParseCornerStyle, ParseCornerShape and
    /// ParseLineCap use for their Square members.
    /// </summary>
    internal static MarkerStyle ParseMarkerStyle(string value)
    {
        if (value == StringTable.bbaj(1815079265))
        {
            return MarkerStyle.Default;
        }
        if (value == StringTable.bbaj(1814789529))
        {
            return MarkerStyle.Check;
        }
        if (value == StringTable.bbaj(1814928239))
        {
            return MarkerStyle.Circle;
        }
        if (value == StringTable.bbaj(1814790591))
        {
            return MarkerStyle.Cross;
        }
        if (value == StringTable.bbaj(1814932251))
        {
            return MarkerStyle.Diamond;
        }
        if (value == StringTable.bbaj(1814795176))
        {
            return MarkerStyle.Square;
        }
        if (value == StringTable.bbaj(1814229886))
        {
            return MarkerStyle.Star;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Same keys and same member layout as ParseCornerShape (Square = 0, Round = 1); only the
    /// result type differs.
    /// </summary>
    internal static CornerStyle ParseCornerStyle(string value)
    {
        if (value == StringTable.bbaj(1814795176))
        {
            return CornerStyle.Square;
        }
        if (value == StringTable.bbaj(1814795172))
        {
            return CornerStyle.Round;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The Exit key is shared with ScriptEvent.Exit in ParseScriptEvent. Select has its own key.
    /// </summary>
    internal static SelectionAction ParseSelectionAction(string value)
    {
        if (value == StringTable.bbaj(1814828601))
        {
            return SelectionAction.Select;
        }
        if (value == StringTable.bbaj(1814572629))
        {
            return SelectionAction.Exit;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Four exact-match modes. Each key appears only in this method.
    /// </summary>
    internal static CommitMode ParseCommitMode(string value)
    {
        if (value == StringTable.bbaj(1814229829))
        {
            return CommitMode.UserControl;
        }
        if (value == StringTable.bbaj(1815052024))
        {
            return CommitMode.Always;
        }
        if (value == StringTable.bbaj(1814229843))
        {
            return CommitMode.MultiSelect;
        }
        if (value == StringTable.bbaj(1814229793))
        {
            return CommitMode.OnEntry;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Three exact-match sync modes. Text that does not equal one of these three table strings
    /// throws.
    /// </summary>
    internal static DataSyncMode ParseDataSyncMode(string value)
    {
        if (value == StringTable.bbaj(1814229811))
        {
            return DataSyncMode.ExportAndImport;
        }
        if (value == StringTable.bbaj(1814229773))
        {
            return DataSyncMode.ExportOnly;
        }
        if (value == StringTable.bbaj(1814229786))
        {
            return DataSyncMode.ImportOnly;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Same keys as ParseCornerStyle and the Square/Round keys of ParseLineCap. Each method returns
    /// its own enum type.
    /// </summary>
    internal static CornerShape ParseCornerShape(string value)
    {
        if (value == StringTable.bbaj(1814795176))
        {
            return CornerShape.Square;
        }
        if (value == StringTable.bbaj(1814795172))
        {
            return CornerShape.Round;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Nine branches. An input that matches nothing makes nine StringTable.bbaj calls before the
    /// throw, because each test fetches its string anew.
    /// </summary>
    internal static BorderStyle ParseBorderStyle(string value)
    {
        if (value == StringTable.bbaj(1815065133))
        {
            return BorderStyle.Solid;
        }
        if (value == StringTable.bbaj(1814229995))
        {
            return BorderStyle.DashDot;
        }
        if (value == StringTable.bbaj(1814229967))
        {
            return BorderStyle.DashDotDot;
        }
        if (value == StringTable.bbaj(1815065176))
        {
            return BorderStyle.Dashed;
        }
        if (value == StringTable.bbaj(1815065175))
        {
            return BorderStyle.Dotted;
        }
        if (value == StringTable.bbaj(1814800608))
        {
            return BorderStyle.Embossed;
        }
        if (value == StringTable.bbaj(1814229980))
        {
            return BorderStyle.Etched;
        }
        if (value == StringTable.bbaj(1814230013))
        {
            return BorderStyle.Lowered;
        }
        if (value == StringTable.bbaj(1814229921))
        {
            return BorderStyle.Raised;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Same Auto, Off and On keys as ParseSpellCheckMode, but matched with case-sensitive == here.
    /// So a differently cased value may pass there and fail here.
    /// </summary>
    internal static ToggleState ParseToggleState(string value)
    {
        if (value == StringTable.bbaj(1815065294))
        {
            return ToggleState.Auto;
        }
        if (value == StringTable.bbaj(1815052221))
        {
            return ToggleState.Off;
        }
        if (value == StringTable.bbaj(1815052163))
        {
            return ToggleState.On;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two-way choice between Host and the common None key.
    /// </summary>
    internal static HostScope ParseHostScope(string value)
    {
        if (value == StringTable.bbaj(1814811887))
        {
            return HostScope.Host;
        }
        if (value == StringTable.bbaj(1815074284))
        {
            return HostScope.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Case-insensitive through the comparison field. Because value.Equals is an instance call, a
    /// null value throws NullReferenceException at the first test rather than ArgumentException.
    /// </summary>
    internal static AnchorPosition ParseAnchorPosition(string value)
    {
        if (value.Equals(StringTable.bbaj(1814755233), comparison))
        {
            return AnchorPosition.TopLeft;
        }
        if (value.Equals(StringTable.bbaj(1814229938), comparison))
        {
            return AnchorPosition.BottomCenter;
        }
        if (value.Equals(StringTable.bbaj(1814755202), comparison))
        {
            return AnchorPosition.BottomLeft;
        }
        if (value.Equals(StringTable.bbaj(1814755219), comparison))
        {
            return AnchorPosition.BottomRight;
        }
        if (value.Equals(StringTable.bbaj(1814229889), comparison))
        {
            return AnchorPosition.MiddleCenter;
        }
        if (value.Equals(StringTable.bbaj(1814229916), comparison))
        {
            return AnchorPosition.MiddleLeft;
        }
        if (value.Equals(StringTable.bbaj(1814229613), comparison))
        {
            return AnchorPosition.MiddleRight;
        }
        if (value.Equals(StringTable.bbaj(1814229627), comparison))
        {
            return AnchorPosition.TopCenter;
        }
        if (value.Equals(StringTable.bbaj(1814755251), comparison))
        {
            return AnchorPosition.TopRight;
        }
        // Reached when no key matches even after ignoring case. The input is used as the message.
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Square and Round reuse the corner keys; Butt has its own. Enum values are Square = 0, Butt =
    /// 1, Round = 2.
    /// </summary>
    internal static LineCap ParseLineCap(string value)
    {
        if (value == StringTable.bbaj(1814795176))
        {
            return LineCap.Square;
        }
        if (value == StringTable.bbaj(1814795418))
        {
            return LineCap.Butt;
        }
        if (value == StringTable.bbaj(1814795172))
        {
            return LineCap.Round;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The longest parser, with 27 branches in enum declaration order. A match on ValidationState,
    /// or any miss, runs all 27 table lookups. Moving frequent events earlier changes only the
    /// cost, not the result, because each key is distinct.
    /// </summary>
    internal static ScriptEvent ParseScriptEvent(string value)
    {
        if (value == StringTable.bbaj(1814816629))
        {
            return ScriptEvent.Click;
        }
        if (value == StringTable.bbaj(1814816608))
        {
            return ScriptEvent.Change;
        }
        if (value == StringTable.bbaj(1814229539))
        {
            return ScriptEvent.DocClose;
        }
        if (value == StringTable.bbaj(1814229554))
        {
            return ScriptEvent.DocReady;
        }
        if (value == StringTable.bbaj(1814229579))
        {
            return ScriptEvent.Enter;
        }
        if (value == StringTable.bbaj(1814572629))
        {
            // Uses the same key as SelectionAction.Exit in ParseSelectionAction.
            return ScriptEvent.Exit;
        }
        if (value == StringTable.bbaj(1814797310))
        {
            return ScriptEvent.Full;
        }
        if (value == StringTable.bbaj(1814229753))
        {
            return ScriptEvent.IndexChange;
        }
        if (value == StringTable.bbaj(1814728314))
        {
            return ScriptEvent.Initialize;
        }
        if (value == StringTable.bbaj(1814229648))
        {
            return ScriptEvent.MouseDown;
        }
        if (value == StringTable.bbaj(1814229669))
        {
            return ScriptEvent.MouseEnter;
        }
        if (value == StringTable.bbaj(1814229344))
        {
            return ScriptEvent.MouseExit;
        }
        if (value == StringTable.bbaj(1814229328))
        {
            return ScriptEvent.MouseUp;
        }
        if (value == StringTable.bbaj(1814229719))
        {
            return ScriptEvent.PostExecute;
        }
        if (value == StringTable.bbaj(1814229509))
        {
            return ScriptEvent.PostOpen;
        }
        if (value == StringTable.bbaj(1814229360))
        {
            return ScriptEvent.PostPrint;
        }
        if (value == StringTable.bbaj(1814229524))
        {
            return ScriptEvent.PostSave;
        }
        if (value == StringTable.bbaj(1814229735))
        {
            return ScriptEvent.PostSign;
        }
        if (value == StringTable.bbaj(1814229682))
        {
            return ScriptEvent.PostSubmit;
        }
        if (value == StringTable.bbaj(1814229635))
        {
            return ScriptEvent.PreExecute;
        }
        if (value == StringTable.bbaj(1814229282))
        {
            return ScriptEvent.PreOpen;
        }
        if (value == StringTable.bbaj(1814229750))
        {
            return ScriptEvent.PrePrint;
        }
        if (value == StringTable.bbaj(1814229300))
        {
            return ScriptEvent.PreSave;
        }
        if (value == StringTable.bbaj(1814229254))
        {
            return ScriptEvent.PreSign;
        }
        if (value == StringTable.bbaj(1814229312))
        {
            return ScriptEvent.PreSubmit;
        }
        if (value == StringTable.bbaj(1814229599))
        {
            return ScriptEvent.Ready;
        }
        if (value == StringTable.bbaj(1814229256))
        {
            return ScriptEvent.ValidationState;
        }
        // Any string not among the 27 event keys, including an empty one, throws with the input as
        // message.
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two exact-match scopes. RefOnly is tested first, but the two keys differ, so order does not
    /// change the result.
    /// </summary>
    internal static ReferenceScope ParseReferenceScope(string value)
    {
        if (value == StringTable.bbaj(1814229474))
        {
            return ReferenceScope.RefOnly;
        }
        if (value == StringTable.bbaj(1814229492))
        {
            return ReferenceScope.RefAndDescendents;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Four access levels. The Open key is shared with ParsePanelState's Open branch.
    /// </summary>
    internal static AccessLevel ParseAccessLevel(string value)
    {
        if (value == StringTable.bbaj(1814810175))
        {
            return AccessLevel.Open;
        }
        if (value == StringTable.bbaj(1814229452))
        {
            return AccessLevel.NonInteractive;
        }
        if (value == StringTable.bbaj(1814229465))
        {
            return AccessLevel.Protected;
        }
        if (value == StringTable.bbaj(1814806526))
        {
            return AccessLevel.ReadOnly;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Six layout values. Each maps to the enum member of the same position: Position = 0 through
    /// Tb = 5.
    /// </summary>
    internal static FlowLayout ParseFlowLayout(string value)
    {
        if (value == StringTable.bbaj(1815063369))
        {
            return FlowLayout.Position;
        }
        if (value == StringTable.bbaj(1814947437))
        {
            return FlowLayout.Lr_tb;
        }
        if (value == StringTable.bbaj(1814791730))
        {
            return FlowLayout.Rl_tb;
        }
        if (value == StringTable.bbaj(1814819542))
        {
            return FlowLayout.Row;
        }
        if (value == StringTable.bbaj(1815043040))
        {
            return FlowLayout.Table;
        }
        if (value == StringTable.bbaj(1814791686))
        {
            return FlowLayout.Tb;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None or Pair only. Other text throws.
    /// </summary>
    internal static ChoiceMode ParseChoiceMode(string value)
    {
        if (value == StringTable.bbaj(1815074284))
        {
            return ChoiceMode.None;
        }
        if (value == StringTable.bbaj(1814229417))
        {
            return ChoiceMode.Pair;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// The All key is the same one ParseObjectSelection uses for ObjectSelection.All.
    /// </summary>
    internal static TextScope ParseTextScope(string value)
    {
        if (value == StringTable.bbaj(1814849748))
        {
            return TextScope.All;
        }
        if (value == StringTable.bbaj(1814363470))
        {
            return TextScope.Word;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Returns FontStyle2. The Normal key is shared with ParseFontWeight, so the same text gives
    /// Normal in both.
    /// </summary>
    internal static FontStyle2 ParseFontStyle(string value)
    {
        if (value == StringTable.bbaj(1815050507))
        {
            return FontStyle2.Normal;
        }
        if (value == StringTable.bbaj(1815073685))
        {
            return FontStyle2.Italic;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Normal = 0 and Bold = 1 in FontWeight, matching the order of the two tests.
    /// </summary>
    internal static FontWeight ParseFontWeight(string value)
    {
        if (value == StringTable.bbaj(1815050507))
        {
            return FontWeight.Normal;
        }
        if (value == StringTable.bbaj(1815073719))
        {
            return FontWeight.Bold;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two exact-match modes, Link and Embed.
    /// </summary>
    internal static ContentLinkMode ParseContentLinkMode(string value)
    {
        if (value == StringTable.bbaj(1815043083))
        {
            return ContentLinkMode.Link;
        }
        if (value == StringTable.bbaj(1814823898))
        {
            return ContentLinkMode.Embed;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Three scopes. ContentArea and PageArea use the same keys as in ParsePageBoxScope, with None
    /// from the common None key.
    /// </summary>
    internal static SelectionScope ParseSelectionScope(string value)
    {
        if (value == StringTable.bbaj(1815074284))
        {
            return SelectionScope.None;
        }
        if (value == StringTable.bbaj(1814230584))
        {
            return SelectionScope.ContentArea;
        }
        if (value == StringTable.bbaj(1814230197))
        {
            return SelectionScope.PageArea;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Include, All and Exclude. All shares its key with ParseTextScope.
    /// </summary>
    internal static ObjectSelection ParseObjectSelection(string value)
    {
        if (value == StringTable.bbaj(1814229436))
        {
            return ObjectSelection.Include;
        }
        if (value == StringTable.bbaj(1814849748))
        {
            return ObjectSelection.All;
        }
        if (value == StringTable.bbaj(1814229390))
        {
            return ObjectSelection.Exclude;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Case-insensitive counterpart of ParseToggleState, with the same three keys. A null value
    /// throws NullReferenceException at the first Equals.
    /// </summary>
    internal static SpellCheckMode ParseSpellCheckMode(string value)
    {
        if (value.Equals(StringTable.bbaj(1815065294), comparison))
        {
            return SpellCheckMode.Auto;
        }
        if (value.Equals(StringTable.bbaj(1815052221), comparison))
        {
            return SpellCheckMode.Off;
        }
        if (value.Equals(StringTable.bbaj(1815052163), comparison))
        {
            return SpellCheckMode.On;
        }
        // The message comes from table key 1815054243, which ParseTextAlignment also uses, rather
        // than from the rejected input. Callers therefore cannot read the bad value from this
        // exception.
        throw new ArgumentException(StringTable.bbaj(1815054243));
    }

    /// <summary>
    /// Any, Blank and NotBlank. The Any key is also used by ParsePageParity and
    /// ParsePageApplication.
    /// </summary>
    internal static FieldRequirement ParseFieldRequirement(string value)
    {
        if (value == StringTable.bbaj(1815028909))
        {
            return FieldRequirement.Any;
        }
        if (value == StringTable.bbaj(1814907551))
        {
            return FieldRequirement.Blank;
        }
        if (value == StringTable.bbaj(1814229392))
        {
            return FieldRequirement.NotBlank;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Any, Even and Odd. The Even key is shared with ParsePageSide, and Any with the two
    /// neighbouring parsers.
    /// </summary>
    internal static PageParity ParsePageParity(string value)
    {
        if (value == StringTable.bbaj(1815028909))
        {
            return PageParity.Any;
        }
        if (value == StringTable.bbaj(1815054456))
        {
            return PageParity.Even;
        }
        if (value == StringTable.bbaj(1815054450))
        {
            return PageParity.Odd;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Five exact-match choices. First shares its key with ParseNavigationDirection.
    /// </summary>
    internal static PageApplication ParsePageApplication(string value)
    {
        if (value == StringTable.bbaj(1815028909))
        {
            return PageApplication.Any;
        }
        if (value == StringTable.bbaj(1815061405))
        {
            return PageApplication.First;
        }
        if (value == StringTable.bbaj(1815030801))
        {
            return PageApplication.Last;
        }
        if (value == StringTable.bbaj(1814753757))
        {
            return PageApplication.Only;
        }
        if (value == StringTable.bbaj(1815061089))
        {
            return PageApplication.Rest;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Three printing modes, each with a key used only here.
    /// </summary>
    internal static PrintingMode ParsePrintingMode(string value)
    {
        if (value == StringTable.bbaj(1814229091))
        {
            return PrintingMode.OrderedOccurrence;
        }
        if (value == StringTable.bbaj(1814229115))
        {
            return PrintingMode.DuplexPaginated;
        }
        if (value == StringTable.bbaj(1814229077))
        {
            return PrintingMode.SimplexPaginated;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Case-insensitive, with six branches. TextAlignment.Default has no key, so this method never
    /// returns it. Left and Right use the same keys that ParsePageSide matches case-sensitively.
    /// </summary>
    internal static TextAlignment ParseTextAlignment(string value)
    {
        if (value.Equals(StringTable.bbaj(1815063994), comparison))
        {
            return TextAlignment.Left;
        }
        if (value.Equals(StringTable.bbaj(1815053027), comparison))
        {
            return TextAlignment.Center;
        }
        if (value.Equals(StringTable.bbaj(1815072307), comparison))
        {
            return TextAlignment.Justify;
        }
        if (value.Equals(StringTable.bbaj(1814505476), comparison))
        {
            return TextAlignment.JustifyAll;
        }
        if (value.Equals(StringTable.bbaj(1814505493), comparison))
        {
            return TextAlignment.Radix;
        }
        if (value.Equals(StringTable.bbaj(1815053694), comparison))
        {
            return TextAlignment.Right;
        }
        // Same fixed-message throw as ParseSpellCheckMode: the input value is not included.
        throw new ArgumentException(StringTable.bbaj(1815054243));
    }

    /// <summary>
    /// Case-insensitive. VerticalAlignment2.Default has no branch, so only Top, Bottom or Middle
    /// come back. Unlike ParseTextAlignment, the throw below carries the input.
    /// </summary>
    internal static VerticalAlignment2 ParseVerticalAlignment(string value)
    {
        if (value.Equals(StringTable.bbaj(1815073611), comparison))
        {
            return VerticalAlignment2.Top;
        }
        if (value.Equals(StringTable.bbaj(1815053677), comparison))
        {
            return VerticalAlignment2.Bottom;
        }
        if (value.Equals(StringTable.bbaj(1815031777), comparison))
        {
            return VerticalAlignment2.Middle;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Six patterns, tested in enum order, with each key used only here.
    /// </summary>
    internal static FillPattern ParseFillPattern(string value)
    {
        if (value == StringTable.bbaj(1814229036))
        {
            return FillPattern.CrossHatch;
        }
        if (value == StringTable.bbaj(1814229053))
        {
            return FillPattern.CrossDiagonal;
        }
        if (value == StringTable.bbaj(1814229001))
        {
            return FillPattern.DiagonalLeft;
        }
        if (value == StringTable.bbaj(1814229220))
        {
            return FillPattern.DiagonalRight;
        }
        if (value == StringTable.bbaj(1815042996))
        {
            return FillPattern.Vertical;
        }
        if (value == StringTable.bbaj(1815042951))
        {
            return FillPattern.Horizontal;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Two exact-match anchors, ToEdge and ToCenter.
    /// </summary>
    internal static ImageAnchor ParseImageAnchor(string value)
    {
        if (value == StringTable.bbaj(1814229232))
        {
            return ImageAnchor.ToEdge;
        }
        if (value == StringTable.bbaj(1814229189))
        {
            return ImageAnchor.ToCenter;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Sign, Clear and Verify. Each has its own key.
    /// </summary>
    internal static SignatureAction ParseSignatureAction(string value)
    {
        if (value == StringTable.bbaj(1814229204))
        {
            return SignatureAction.Sign;
        }
        if (value == StringTable.bbaj(1815053926))
        {
            return SignatureAction.Clear;
        }
        if (value == StringTable.bbaj(1814229211))
        {
            return SignatureAction.Verify;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Manual or Auto. The Auto key is shared with the other Auto parsers.
    /// </summary>
    internal static ResetMode ParseResetMode(string value)
    {
        if (value == StringTable.bbaj(1814791577))
        {
            return ResetMode.Manual;
        }
        if (value == StringTable.bbaj(1815065294))
        {
            return ResetMode.Auto;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Name shares its key with ButtonLabelSource.Name, and None uses the common None key.
    /// </summary>
    internal static NamingMode ParseNamingMode(string value)
    {
        if (value == StringTable.bbaj(1815076528))
        {
            return NamingMode.Name;
        }
        if (value == StringTable.bbaj(1815074284))
        {
            return NamingMode.None;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Ordered, Choice and Unordered. Any other text throws.
    /// </summary>
    internal static FieldGrouping ParseFieldGrouping(string value)
    {
        if (value == StringTable.bbaj(1814229164))
        {
            return FieldGrouping.Ordered;
        }
        if (value == StringTable.bbaj(1814229182))
        {
            return FieldGrouping.Choice;
        }
        if (value == StringTable.bbaj(1814229123))
        {
            return FieldGrouping.Unordered;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Six submit formats. A miss runs all six table lookups before throwing.
    /// </summary>
    internal static SubmitFormat ParseSubmitFormat(string value)
    {
        if (value == StringTable.bbaj(1814426387))
        {
            return SubmitFormat.Xdp;
        }
        if (value == StringTable.bbaj(1814229139))
        {
            return SubmitFormat.Formdata;
        }
        if (value == StringTable.bbaj(1815075586))
        {
            return SubmitFormat.Pdf;
        }
        if (value == StringTable.bbaj(1814228834))
        {
            return SubmitFormat.Urlencoded;
        }
        if (value == StringTable.bbaj(1814228851))
        {
            return SubmitFormat.Xfd;
        }
        if (value == StringTable.bbaj(1815059284))
        {
            return SubmitFormat.Xml;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Seven directions. First, Left and Right reuse keys from ParsePageApplication, ParsePageSide
    /// and ParseLabelPosition.
    /// </summary>
    internal static NavigationDirection ParseNavigationDirection(string value)
    {
        if (value == StringTable.bbaj(1815043076))
        {
            return NavigationDirection.Next;
        }
        if (value == StringTable.bbaj(1814790890))
        {
            return NavigationDirection.Back;
        }
        if (value == StringTable.bbaj(1814228857))
        {
            return NavigationDirection.Down;
        }
        if (value == StringTable.bbaj(1815061405))
        {
            return NavigationDirection.First;
        }
        if (value == StringTable.bbaj(1815063994))
        {
            return NavigationDirection.Left;
        }
        if (value == StringTable.bbaj(1815053694))
        {
            return NavigationDirection.Right;
        }
        if (value == StringTable.bbaj(1814228812))
        {
            return NavigationDirection.Up;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Same keys as ParseValidationAlert without Ignore. The test order here is Warning, Disabled,
    /// Error, which matches this enum's 0, 1, 2.
    /// </summary>
    internal static ValidationLevel ParseValidationLevel(string value)
    {
        if (value == StringTable.bbaj(1814229868))
        {
            return ValidationLevel.Warning;
        }
        if (value == StringTable.bbaj(1814806886))
        {
            return ValidationLevel.Disabled;
        }
        if (value == StringTable.bbaj(1814828832))
        {
            return ValidationLevel.Error;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Same keys and numeric layout as ParseObligationLevel: Optional = 0, Required = 1.
    /// </summary>
    internal static RequirementLevel ParseRequirementLevel(string value)
    {
        if (value == StringTable.bbaj(1814754355))
        {
            return RequirementLevel.Optional;
        }
        if (value == StringTable.bbaj(1814754336))
        {
            return RequirementLevel.Required;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// None, Base64 or Package. An empty string throws rather than mapping to None.
    /// </summary>
    internal static DataEncoding ParseDataEncoding(string value)
    {
        if (value == StringTable.bbaj(1815074284))
        {
            return DataEncoding.None;
        }
        if (value == StringTable.bbaj(1814833142))
        {
            return DataEncoding.Base64;
        }
        if (value == StringTable.bbaj(1815037675))
        {
            return DataEncoding.Package;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Import or Remerge, exact match.
    /// </summary>
    internal static MergeAction ParseMergeAction(string value)
    {
        if (value == StringTable.bbaj(1814753723))
        {
            return MergeAction.Import;
        }
        if (value == StringTable.bbaj(1814228821))
        {
            return MergeAction.Remerge;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Client, Both or Server. Each key is used only here.
    /// </summary>
    internal static SubmitTarget ParseSubmitTarget(string value)
    {
        if (value == StringTable.bbaj(1814228775))
        {
            return SubmitTarget.Client;
        }
        if (value == StringTable.bbaj(1814793046))
        {
            return SubmitTarget.Both;
        }
        if (value == StringTable.bbaj(1814228776))
        {
            return SubmitTarget.Server;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Five scale modes. None comes from the common None key, and Height and Width have their own
    /// keys.
    /// </summary>
    internal static ImageScaleMode ParseImageScaleMode(string value)
    {
        if (value == StringTable.bbaj(1814228797))
        {
            return ImageScaleMode.Fit;
        }
        if (value == StringTable.bbaj(1814228739))
        {
            return ImageScaleMode.Actual;
        }
        if (value == StringTable.bbaj(1815063977))
        {
            return ImageScaleMode.Height;
        }
        if (value == StringTable.bbaj(1815074284))
        {
            return ImageScaleMode.None;
        }
        if (value == StringTable.bbaj(1815063545))
        {
            return ImageScaleMode.Width;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Filler is tested before Author. The keys are distinct, so order affects only lookup cost.
    /// </summary>
    internal static AuthorType ParseAuthorType(string value)
    {
        if (value == StringTable.bbaj(1814228756))
        {
            return AuthorType.Filler;
        }
        if (value == StringTable.bbaj(1814251044))
        {
            return AuthorType.Author;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Portrait or Landscape, exact match. Other text throws.
    /// </summary>
    internal static PageOrientation ParsePageOrientation(string value)
    {
        if (value == StringTable.bbaj(1814800516))
        {
            return PageOrientation.Portrait;
        }
        if (value == StringTable.bbaj(1814800535))
        {
            return PageOrientation.Landscape;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Four label sources. Name shares its key with ParseNamingMode.
    /// </summary>
    internal static ButtonLabelSource ParseButtonLabelSource(string value)
    {
        if (value == StringTable.bbaj(1814650371))
        {
            return ButtonLabelSource.Custom;
        }
        if (value == StringTable.bbaj(1814819630))
        {
            return ButtonLabelSource.Caption;
        }
        if (value == StringTable.bbaj(1815076528))
        {
            return ButtonLabelSource.Name;
        }
        if (value == StringTable.bbaj(1814228761))
        {
            return ButtonLabelSource.ToolTip;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Case-insensitive through the comparison field. A null value throws NullReferenceException at
    /// the first Equals.
    /// </summary>
    internal static MoveDirection ParseMoveDirection(string value)
    {
        if (value.Equals(StringTable.bbaj(1814228971), comparison))
        {
            return MoveDirection.ToRight;
        }
        if (value.Equals(StringTable.bbaj(1814228989), comparison))
        {
            return MoveDirection.ToBottom;
        }
        if (value.Equals(StringTable.bbaj(1814228940), comparison))
        {
            return MoveDirection.ToLeft;
        }
        if (value.Equals(StringTable.bbaj(1814228945), comparison))
        {
            return MoveDirection.ToTop;
        }
        throw new ArgumentException(value);
    }

    /// <summary>
    /// Values Normal = 0, Bold = 1, set implicitly by declaration order. Reordering the members
    /// changes any stored or cast number.
    /// </summary>
    internal enum FontWeight
    {
        Normal,
        Bold
    }

    /// <summary>
    /// None is declared last, so it equals 3, not 0. Code that treats default(ScriptRunMode) as
    /// none gets Once instead.
    /// </summary>
    internal enum ScriptRunMode
    {
        Once,
        DataRef,
        Global,
        None
    }

    /// <summary>
    /// Six members numbered 0 to 5 in this order. ParseFlowLayout's branches follow the same order.
    /// </summary>
    internal enum FlowLayout
    {
        Position,
        Lr_tb,
        Rl_tb,
        Row,
        Table,
        Tb
    }

    internal enum PanelState
    {
        Close,
        Open
    }

    internal enum ObjectSelection
    {
        Include,
        All,
        Exclude
    }

    /// <summary>
    /// None is 1 here, so default(ButtonStyle) is Inverted.
    /// </summary>
    internal enum ButtonStyle
    {
        Inverted,
        None,
        Outline,
        Push
    }

    internal enum ImageAnchor
    {
        ToEdge,
        ToCenter
    }

    internal enum PageBoxScope
    {
        Auto,
        ContentArea,
        PageArea,
        PageEven,
        PageOdd
    }

    internal enum DataSyncMode
    {
        ExportAndImport,
        ExportOnly,
        ImportOnly
    }

    internal enum FieldRequirement
    {
        Any,
        Blank,
        NotBlank
    }

    /// <summary>
    /// None is 3. The zero value is Fit.
    /// </summary>
    internal enum ImageScaleMode
    {
        Fit,
        Actual,
        Height,
        None,
        Width
    }

    /// <summary>
    /// Default = 0, so an uninitialised MarkerStyle field already holds Default, which
    /// GetMarkerName also uses as its fallback.
    /// </summary>
    internal enum MarkerStyle
    {
        Default,
        Check,
        Circle,
        Cross,
        Diamond,
        Square,
        Star
    }

    internal enum DataEncoding
    {
        None,
        Base64,
        Package
    }

    /// <summary>
    /// Default = 3 is declared but has no string in ParseVerticalAlignment, so it can only come
    /// from code that sets it directly.
    /// </summary>
    internal enum VerticalAlignment2
    {
        Top,
        Bottom,
        Middle,
        Default
    }

    internal enum StreamFilter
    {
        None,
        FlateCompress
    }

    /// <summary>
    /// Three members, 0 to 2, each returned by exactly one branch of ParsePrintingMode.
    /// </summary>
    internal enum PrintingMode
    {
        OrderedOccurrence,
        DuplexPaginated,
        SimplexPaginated
    }

    internal enum MergeAction
    {
        Import,
        Remerge
    }

    internal enum SubmitTarget
    {
        Client,
        Both,
        Server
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

    /// <summary>
    /// Square = 0, Butt = 1, Round = 2. This numbering differs from CornerShape's even though both
    /// start with Square.
    /// </summary>
    internal enum LineCap
    {
        Square,
        Butt,
        Round
    }

    internal enum PostalSymbology
    {
        UsCarrier,
        InternationalCarrier,
        SecureSymbol,
        StandardSymbol
    }

    internal enum RequirementLevel
    {
        Optional,
        Required
    }

    internal enum CornerShape
    {
        Square,
        Round
    }

    internal enum ResetMode
    {
        Manual,
        Auto
    }

    /// <summary>
    /// Default = 6 is the last member and has no parsing branch; ParseTextAlignment returns only
    /// members 0 to 5.
    /// </summary>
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

    internal enum ReferenceScope
    {
        RefOnly,
        RefAndDescendents
    }

    /// <summary>
    /// Ordered Disabled, Error, Ignore, Warning (0 to 3). This is not the order ValidationLevel
    /// uses for its shared names.
    /// </summary>
    internal enum ValidationAlert
    {
        Disabled,
        Error,
        Ignore,
        Warning
    }

    internal enum ButtonLabelSource
    {
        Custom,
        Caption,
        Name,
        ToolTip
    }

    internal enum IconPlacement
    {
        Below,
        Above,
        AboveEmbedded,
        BelowEmbedded,
        None
    }

    /// <summary>
    /// Warning = 0, Disabled = 1, Error = 2. Do not cast this to or from ValidationAlert by number.
    /// </summary>
    internal enum ValidationLevel
    {
        Warning,
        Disabled,
        Error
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
    /// Same members and order as SpellCheckMode, so the numeric values match one for one.
    /// </summary>
    internal enum ToggleState
    {
        Auto,
        Off,
        On
    }

    internal enum SpellCheckMode
    {
        Auto,
        Off,
        On
    }

    /// <summary>
    /// The 2 suffix is part of the type name as used by ParseFontStyle. Values are Normal = 0,
    /// Italic = 1.
    /// </summary>
    internal enum FontStyle2
    {
        Normal,
        Italic
    }

    internal enum ChoiceMode
    {
        None,
        Pair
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

    internal enum PageApplication
    {
        Any,
        First,
        Last,
        Only,
        Rest
    }

    internal enum CommitMode
    {
        UserControl,
        Always,
        MultiSelect,
        OnEntry
    }

    /// <summary>
    /// Same layout as CornerShape. GetCornerName treats any value other than Round as Square.
    /// </summary>
    internal enum CornerStyle
    {
        Square,
        Round
    }

    /// <summary>
    /// Nine positions in an order that is not row by row: TopLeft = 0, but TopCenter = 7 and
    /// TopRight = 8.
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

    internal enum AuthorType
    {
        Filler,
        Author
    }

    /// <summary>
    /// 27 members, numbered 0 to 26 in declaration order. ParseScriptEvent tests them in that same
    /// order.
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
        ValidationState
    }

    internal enum PageOrientation
    {
        Portrait,
        Landscape
    }

    internal enum SelectionAction
    {
        Select,
        Exit
    }

    internal enum ContentLinkMode
    {
        Link,
        Embed
    }

    internal enum PageParity
    {
        Any,
        Even,
        Odd
    }

    internal enum MoveDirection
    {
        ToRight,
        ToBottom,
        ToLeft,
        ToTop
    }

    internal enum HostScope
    {
        Host,
        None
    }

    internal enum FieldGrouping
    {
        Ordered,
        Choice,
        Unordered
    }

    /// <summary>
    /// Auto is last (4), so the zero value is None.
    /// </summary>
    internal enum ChecksumMethod
    {
        None,
        Mod10,
        _1mod10_1mod11,
        Mod10Weighted,
        Auto
    }

    internal enum SignatureAction
    {
        Sign,
        Clear,
        Verify
    }

    internal enum AccessLevel
    {
        Open,
        NonInteractive,
        Protected,
        ReadOnly
    }

    internal enum ObligationLevel
    {
        Optional,
        Required
    }

    internal enum TextScope
    {
        All,
        Word
    }

    internal enum NamingMode
    {
        Name,
        None
    }

    /// <summary>
    /// Even = 0, Left = 1, Right = 2. There is no Odd member, unlike PageParity.
    /// </summary>
    internal enum PageSide
    {
        Even,
        Left,
        Right
    }

    internal enum SelectionScope
    {
        None,
        ContentArea,
        PageArea
    }

    /// <summary>
    /// Other = 4 exists for ParseVisibilityState's fallthrough and has no table key.
    /// </summary>
    internal enum VisibilityState
    {
        Visible,
        Hidden,
        Inactive,
        Invisible,
        Other
    }

    internal enum LabelPosition
    {
        Left,
        Bottom,
        Inline,
        Right,
        Top
    }

    /// <summary>
    /// Seven directions numbered Next = 0 to Up = 6, matching the branch order in
    /// ParseNavigationDirection.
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
}
