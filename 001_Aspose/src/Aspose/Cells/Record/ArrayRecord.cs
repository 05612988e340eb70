/*
 * Builds the record for an array formula from its cell range and its formula bytes.
 */
using System;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.FormulaModel;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents ARRAY excel biff record.
	/// </summary>
	internal class ArrayRecord : BIFFRecord
	{
		internal ArrayRecord()
		{
			this.Identifier = 0x0221;
		}

		/// <summary>
		/// Layout: first and last row as 2-byte values at 0 and 2, first and last column as single
		/// bytes at 4 and 5, a flag byte of 2 at 6, and the formula from offset 12. A 5-byte
		/// formula gives Length 17.
		/// </summary>
		internal void SetArrayFormula(FormulaCellExp arrayFormula)
		{
			CellArea ca=arrayFormula.FormulaRange;
			byte[] formula = arrayFormula.ExpFormula;
			Length = (short)(12 + formula.Length);
			data = new byte[Length];
			Array.Copy(formula, 0, data, 12, formula.Length);
			// This three-argument overload copies to index 0.
			Array.Copy(BitConverter.GetBytes((ushort)ca.StartRow), data, 2);
			Array.Copy(BitConverter.GetBytes((ushort)ca.EndRow), 0, data, 2, 2);
			data[4] = (byte)ca.StartColumn;
			data[5] = (byte)ca.EndColumn;
			data[6] = 0x2;// uknown 0x2
		}
	}
}
