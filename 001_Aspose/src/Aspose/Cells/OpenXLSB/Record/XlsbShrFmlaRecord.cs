/*
 * Builds the shared formula record (type 427): the 16-byte range written by WriteRef, followed by
 * the encoded formula bytes copied unchanged.
 */
using Aspose.Cells.FormulaModel;
using System;

namespace Aspose.Cells.OpenXLSB.Record
{
    class XlsbShrFmlaRecord : XlsbRecord
    {
        internal XlsbShrFmlaRecord(FormulaCellExp expFmla)
        {
			identifier = 427;
			int len = expFmla.ExpFormula.Length;
			data = new byte[16 + len];
			XlsbHelper.WriteRef(expFmla.FormulaRange, this.data, 0);
			Array.Copy(expFmla.ExpFormula, 0, this.data, 16, len);
        }
    }
}
