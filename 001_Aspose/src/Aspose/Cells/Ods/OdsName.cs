/*
 * Holds one named expression: its name, expression text, cell range and the sheet index it belongs
 * to, which defaults to 0; the constructor only copies its four arguments.
 */
namespace Aspose.Cells.Ods
{
    internal class OdsName
    {
        internal string name = null;
        internal string expression = null;
        internal string cellRange=null;
        internal int sheetIndex=0;

        internal OdsName(int sheetIndex, string name, string expression, string cellRange)
        {
            this.sheetIndex = sheetIndex;
            this.name = name;
            this.expression = expression;
            this.cellRange = cellRange;

        }
    }
}
