/// <summary>
/// Reads a big-endian tag that must equal one fixed value, else InvalidFormatException stops
/// reading, then a four-byte value into gise and four reserved bytes.
/// </summary>
internal sealed class TagRecord : RecordEntry4
{
	private byte[] reserved;

	public override void Deserialize(BigEndianReader6 reader)
	{
		gisd = (ChunkTag)(int)reader.ReadUInt32BigEndian();
		ValidateKind();
		gise = reader.ReadUInt32BigEndian();
		reserved = reader.ReadBytes(4);
	}

	protected override void ValidateKind()
	{
		if (gisd == (ChunkTag)1936287520)
		{
			return;
		}
		throw new InvalidFormatException();
	}
}
