/*
 * Builds record 427: a 16-byte cell area written by BinaryRecordCodec, followed by the array
 * formula's raw data bytes.
 */
using System;

internal sealed class ArrayFormulaRecord : RecordBase
{
	internal ArrayFormulaRecord(ArrayFormula A_0)
	{
		base.syh = 427;
		int num = A_0.GetData().Length;
		base.syg = new byte[16 + num];
		BinaryRecordCodec.WriteCellArea(A_0.bmva(), base.syg, 0);
		Array.Copy(A_0.GetData(), 0, base.syg, 16, num);
	}
}
