/*
 * Record holding a list of ushort codes. ReadCodes fills it by passing ezhz to input.fanu and then
 * taking the list from ezic. ToCodeArray returns a copy.
 */
using System.Collections.Generic;

internal sealed class UshortCodeList : RecordBase2
{
	private List<ushort> codes = new List<ushort>();

	internal UshortCodeList(long offset, long size) : base(offset, size)
	{
	}

	public int GetCodeCount()
	{
		return codes.Count;
	}

	public ushort[] ToCodeArray()
	{
		return codes.ToArray();
	}

	internal override void ReadCodes(BinaryInput input)
	{
		input.fanu(ezhz);
		codes = RecordBase2.ezic(input);
	}
}
