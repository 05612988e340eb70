/*
 * Matches tree-node cells against a keyword using each cell's formatted text. The test is exact
 * equality, or, when case is ignored, a substring search in the upper-cased text.
 */
using Aspose.Cells;

internal sealed class TextCellMatchFilter : IMatcher
{
    private readonly string _str;
    private readonly bool _ignoreCase;

    private readonly FormatOptions _formatOptions;

    internal TextCellMatchFilter(Cells cells, string kwd, bool ignoreCase, bool isWholeMatch, bool applyStyle)
    {
        _str = kwd;
        _ignoreCase = ignoreCase;
        _formatOptions = new FormatOptions(cells.WorkbookSettings, default(CellFlags2), applyStyle);
        _formatOptions.IsDesignMode = false;
        if (isWholeMatch)
        {
            _formatOptions.IsThumbnail = true;
        }
        _formatOptions.Evaluate();
    }

    public bool Matches(TreeNode node, int fieldIndex)
    {
        // Only columns of kind Formula are tested; any other kind is a non-match.
        if (node.GetColumn(fieldIndex) != ValueKind5.Formula)
        {
            return false;
        }
        string aString = ((FormulaCell)node.GetItem(fieldIndex)).GetValue(_formatOptions, true);
        if (_ignoreCase)
        {
            // Only the cell text is upper-cased, and _str is searched for as given. Null text
            // never matches in this mode.
            if ((aString == null) || (aString.ToUpper().IndexOf(_str) < 0))
            {
                return false;
            }
        }
        else if (aString != _str)
        {
            return false;
        }
        return true;
    }
}
