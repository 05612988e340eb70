/*
 * Carries one conditional-formatting rule while a Numbers sheet is loaded: ids and indices
 * locating the rule and its cell and text styles, plus the resolved style, worksheet, area,
 * priority and format condition.
 */
namespace Aspose.Cells.Numbers13
{
    internal class NumbersConditionalFormattingRef
    {
        internal long identifier;
        internal int key;
        internal int ruleIndex;
        internal long cell_style_id;
        internal long text_style_id;
        internal Style style;
        internal Worksheet worksheet;
        internal CellArea area;
        internal int priority;
        internal FormatCondition fc;
        internal NumbersConditionalFormattingRef()
        {
            this.identifier = 0;
            this.key = 0;
            this.ruleIndex = 0;
            this.cell_style_id = 0;
            this.text_style_id = 0;
            this.style = null;
            this.worksheet = null;
            this.fc = null;
            this.priority = 0;
        }
    }
}
