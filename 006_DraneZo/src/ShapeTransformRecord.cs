/// <summary>
/// Reads a transform record of four big-endian 32-bit words: a signature checked before anything
/// else is read, a reserved word, then X, Y and Z as 16.16 fixed point, so 0x00018000 becomes 1.5.
/// </summary>
internal sealed class ShapeTransformRecord : LazyLayoutBase
{
	private TransformMatrix transform;

	public override void ReadFrom(BigEndianReader3 reader)
	{
		signature = (MatrixKind)reader.ReadUIntBE();
		Validate();
		reserved = reader.ReadUIntBE();
		transform.X = (int)reader.ReadUIntBE() / 65536f;
		transform.Y = (int)reader.ReadUIntBE() / 65536f;
		transform.Z = (int)reader.ReadUIntBE() / 65536f;
	}

	protected override void Validate()
	{
		if (signature != MatrixKind.Xyz)
		{
			throw new InvalidFormatError();
		}
	}

	public TransformMatrix GetTransform()
	{
		return transform;
	}
}
