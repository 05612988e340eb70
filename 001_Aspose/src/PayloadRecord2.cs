/// <summary>
/// Sets syh to 361 and fills syg with the record's text, sized at 4 bytes plus 2 per character.
/// </summary>
internal sealed class PayloadRecord2 : RecordBase
{
	internal PayloadRecord2(CellFormulaRecord record)
	{
		this.syh = 361;
		int num = record.GetText().Length;
		this.syg = new byte[4 + num * 2];
		int num2 = 0;
		num2 = BinaryRecordCodec.WriteEmptyableString(this.syg, num2, record.GetText());
	}
}
