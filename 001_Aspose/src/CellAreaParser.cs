/// <summary>
/// Converts between fixed table strings and two enums, MergeFlags and RevisionActionType, in both
/// directions. Each parser compares its input against the same table entries that its matching
/// formatter returns. Formatting a listed member and then parsing the text therefore gives back the
/// same member.
/// </summary>
internal abstract class CellAreaParser {
    protected CellAreaParser() {
    }
    /// <summary>
    /// Matching uses string ==, so it is ordinal and case-sensitive. Null or any unlisted text
    /// falls back to MergeFlags.Str instead of failing.
    /// </summary>
    internal static MergeFlags ParseKind(string value) {
        if (value == StringTable.GetString(-301241823)) {
            return MergeFlags.None;
        }
        if (value == StringTable.GetString(-301117173)) {
            return MergeFlags.Asc;
        }
        if (value == StringTable.GetString(-301117146)) {
            return MergeFlags.Desc;
        }
        if (value == StringTable.GetString(-301281865)) {
            return MergeFlags.Str;
        }
        if (value == StringTable.GetString(-300957795)) {
            return MergeFlags.Int32;
        }
        return MergeFlags.Str;
    }
    /// <summary>
    /// An enum value outside the five cases is written with the Str text, the same fallback that
    /// ParseKind uses.
    /// </summary>
    internal static string KindToString(MergeFlags kind) {
        switch (kind) {
        case MergeFlags.None:
            return StringTable.GetString(-301241823);
        case MergeFlags.Asc:
            return StringTable.GetString(-301117173);
        case MergeFlags.Desc:
            return StringTable.GetString(-301117146);
        case MergeFlags.Str:
            return StringTable.GetString(-301281865);
        case MergeFlags.Int32:
            return StringTable.GetString(-300957795);
        default:
            return StringTable.GetString(-301281865);
        }
    }
    /// <summary>
    /// Unknown or null input maps to RevisionActionType.Add. After parsing, an unrecognised action
    /// cannot be told apart from a real Add.
    /// </summary>
    internal static Aspose.Cells.Revisions.RevisionActionType ParseRevisionAction(string value) {
        if (value == StringTable.GetString(-301115731)) {
            return Aspose.Cells.Revisions.RevisionActionType.Add;
        }
        if (value == StringTable.GetString(-301127502)) {
            return Aspose.Cells.Revisions.RevisionActionType.Delete;
        }
        if (value == StringTable.GetString(-301115749)) {
            return Aspose.Cells.Revisions.RevisionActionType.DeleteColumn;
        }
        if (value == StringTable.GetString(-301115653)) {
            return Aspose.Cells.Revisions.RevisionActionType.DeleteRow;
        }
        if (value == StringTable.GetString(-301115765)) {
            return Aspose.Cells.Revisions.RevisionActionType.InsertColumn;
        }
        if (value == StringTable.GetString(-301115669)) {
            return Aspose.Cells.Revisions.RevisionActionType.InsertRow;
        }
        return Aspose.Cells.Revisions.RevisionActionType.Add;
    }
    /// <summary>
    /// Values outside the six listed actions are written as the Add text, matching the fallback in
    /// ParseRevisionAction.
    /// </summary>
    internal static string RevisionActionToString(Aspose.Cells.Revisions.RevisionActionType action) {
        switch (action) {
        case Aspose.Cells.Revisions.RevisionActionType.Add:
            return StringTable.GetString(-301115731);
        case Aspose.Cells.Revisions.RevisionActionType.Delete:
            return StringTable.GetString(-301127502);
        case Aspose.Cells.Revisions.RevisionActionType.DeleteColumn:
            return StringTable.GetString(-301115749);
        case Aspose.Cells.Revisions.RevisionActionType.DeleteRow:
            return StringTable.GetString(-301115653);
        case Aspose.Cells.Revisions.RevisionActionType.InsertColumn:
            return StringTable.GetString(-301115765);
        case Aspose.Cells.Revisions.RevisionActionType.InsertRow:
            return StringTable.GetString(-301115669);
        default:
            return StringTable.GetString(-301115731);
        }
    }
}
