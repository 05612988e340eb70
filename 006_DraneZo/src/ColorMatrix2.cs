/// <summary>
/// Reads a fixed-array chunk: it checks the big-endian tag, keeps a reserved word, then reads nine
/// fixed-point values that GetMatrix returns as they were read.
/// </summary>
internal sealed class ColorMatrix2 : RecordEntry4
{
	private byte[] rawData;

	private float[] matrix = new float[9];

	public ColorMatrix2()
	{
	}

	public override void Deserialize(BigEndianReader6 reader)
	{
		tag = (ChunkTag)(int)reader.ReadUInt32BigEndian();
		ValidateKind();
		reserved = reader.ReadUInt32BigEndian();
		matrix = reader.ReadFixedPoint32s(9);
	}

	protected override void ValidateKind()
	{
		if (tag != ChunkTag.FixedArray)
		{
			throw new InvalidFormatException();
		}
	}

	public float[] GetMatrix()
	{
		return matrix;
	}
}
