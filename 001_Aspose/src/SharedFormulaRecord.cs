/*
 * Builds record 426: the cell area is written at offset 0, byte 16 is set to 1 when avdl() is
 * true, and the formula data is copied from offset 17.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;

internal sealed class SharedFormulaRecord : RecordBase
{
    internal SharedFormulaRecord(ArrayFormula formula)
    {
        syh = 426;
        int length = formula.GetData().Length;
        syg = new byte[length + 17];
        BinaryRecordCodec.WriteCellArea(formula.bmva(), syg, 0);
        if (formula.avdl())
        {
            syg[16] = 1;
        }
        System.Array.Copy(formula.GetData(), 0, syg, 17, length);
    }
}
