/*
 * Record type that forwards both constructors to CodedRecord and reports the fixed code 21 from
 * GetCode2.
 */
using System.Runtime.CompilerServices;

internal sealed class TypedBinaryRecord : CodedRecord
{
	public TypedBinaryRecord(byte[] data, int offset, ShapeSheetLookup lookup) : base(data, offset, lookup)
	{
	}

	public TypedBinaryRecord(int capacity, ShapeSheetLookup lookup) : base(capacity, lookup)
	{
	}

	[SpecialName]
	protected override int GetCode2()
	{
		return 21;
	}
}
