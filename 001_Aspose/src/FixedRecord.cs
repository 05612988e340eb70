/// <summary>
/// A fixed-length blob whose size is RecordSize, 32 bytes, built from either a byte array or a
/// BlockSource.
/// </summary>
internal sealed class FixedRecord : FixedLengthBlob
{
	#region Constants

	public static readonly int RecordSize = 32;

	#endregion

	#region Constructors		

	public FixedRecord(byte[] data) : base(FixedRecord.RecordSize, data)
	{
	}

	public FixedRecord(BlockSource doc) : base(FixedRecord.RecordSize, doc)
	{
	}

	#endregion	
}
