/// <summary>
/// Array or shared formulas become a seven-byte type 30 record, others a one-byte type 23; byte 1
/// holds 2 for array plus 1 for shared.
/// </summary>
internal sealed class HeaderBuilder : RecordBase
{
	internal HeaderBuilder(FormulaValue3 value)
	{
		short num;
		if (value.IsArrayFormula || value.IsShared)
		{
			RecordType = 30;
			num = 7;
		}
		else
		{
			RecordType = 23;
			num = 1;
		}
		Data = new byte[num];
		Data[0] = value.GetByteValue();
		if (value.IsArrayFormula)
		{
			Data[1] = 2;
		}
		if (value.IsShared)
		{
			Data[1] |= 1;
		}
	}
}
