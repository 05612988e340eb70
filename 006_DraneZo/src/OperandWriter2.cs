/// <summary>
/// Holds one integer operand and writes it as an entry: AddEntry registers this item, then the
/// formatted integer line is written, then the trailer.
/// </summary>
internal sealed class OperandWriter2 : IndexedItem6
{
	private int operandValue;

	internal void SetOperandValue(int n)
	{
		operandValue = n;
	}

	internal int GetOperandValue()
	{
		return operandValue;
	}

	public override void Write(ContentWriter3 jsonWriter)
	{
		jsonWriter.AddEntry(this);
		jsonWriter.WriteLine(ValueConverter5.FormatInteger(operandValue));
		jsonWriter.WriteTrailer();
	}
}
