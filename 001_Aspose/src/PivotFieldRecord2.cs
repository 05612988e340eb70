/// <summary>
/// Builds a record tagged 180 whose body is each pivot field's cgkq as two bytes in machine byte
/// order, in collection order. For example, three fields give six bytes.
/// </summary>
internal sealed class PivotFieldRecord2 : TaggedBlock
{
	internal PivotFieldRecord2()
	{
		SetTag(180);
	}

	internal void WritePivotFieldIndexes(Aspose.Cells.Pivot.PivotFieldCollection fields)
	{
		SetSize((short)(fields.Count * 2));
		Data = new byte[GetSize()];
		int offset = 0;
		foreach (Aspose.Cells.Pivot.PivotField item in fields)
		{
			byte[] bytes = System.BitConverter.GetBytes((short)item.cgkq);
			System.Array.Copy(bytes, 0, Data, offset, 2);
			offset += 2;
		}
	}
}
