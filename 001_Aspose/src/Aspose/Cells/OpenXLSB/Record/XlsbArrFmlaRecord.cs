/*
 * Serializes an array formula: its cell range is written at offset 0, and the formula bytes are
 * copied in starting at offset 17, so the buffer is 17 plus the formula length.
 */
using System;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.OpenXLSB;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbArrFmlaRecord : XlsbRecord
    {
        internal XlsbArrFmlaRecord(FormulaCellExp expFmla)
        {
            identifier = 426;
            int fmlaLen = (int)expFmla.ExpFormula.Length;
            data = new byte[17 + fmlaLen];

            XlsbHelper.WriteRef(expFmla.FormulaRange, data, 0);
            Array.Copy(expFmla.ExpFormula, 0, data, 17, fmlaLen);
        }
    }
}
