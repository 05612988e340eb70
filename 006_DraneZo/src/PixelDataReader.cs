/// <summary>
/// Reads a record from a big-endian stream in a fixed order. The signature comes first and Validate
/// requires it to be Lut8. Then come a reserved word, two counts, a byte passed to
/// BuildCachedTable, one skipped byte and nine matrix values. After that come two curve lengths,
/// the tertiary curves, the lookup table and finally the primary curves. SetStates gives the stored
/// matrix to BuildCachedMatrix before the base class runs.
/// </summary>
internal class PixelDataReader : LazyLayoutBase
{
	private float[] matrix;

	protected override void Validate()
	{
		if (Signature != MatrixKind.Lut8)
		{
			throw new InvalidFormatError();
		}
	}

	protected virtual ushort ReadCount(BigEndianReader3 a)
	{
		// Returns 256 without reading the stream, and subclasses can override it to read a real
		// length.
		return 256;
	}

	protected virtual float[] ReadFloats(BigEndianReader3 a, ushort b)
	{
		return a.ReadByteArrayAsUnitFloats(b);
	}

	public override void Deserialize(BigEndianReader3 a)
	{
		Signature = (MatrixKind)a.ReadUIntBE();
		Validate();
		Reserved = a.ReadUIntBE();
		PrimaryCount = a.ReadByte();
		SecondaryCount = a.ReadByte();
		byte b = a.ReadByte();
		a.ReadByte();
		matrix = a.ReadFixedArray(9);
		// The first length sizes the tertiary curves that are read before the table, and the
		// second length sizes the primary curves read after it.
		ushort a2 = ReadCount(a);
		ushort a3 = ReadCount(a);
		ReadCurves(BuildTertiaryItems(), a, a2);
		ColorLookupTable table = BuildCachedTable(b, GetBytesPerEntry());
		table.Read(a);
		ReadCurves(BuildPrimaryItems(), a, a3);
	}

	private void ReadCurves(ToneCurve[] a, BigEndianReader3 b, ushort c)
	{
		for (byte b2 = 0; b2 < a.Length; b2 = (byte)(b2 + 1))
		{
			// Each slot gets a new Curve record, which is filled with c floats read from the
			// stream.
			a[b2] = (ToneCurve)(object)BinaryRecord.Create(MatrixKind.Curve);
			a[b2].SetValues(ReadFloats(b, c));
		}
	}

	protected virtual byte GetBytesPerEntry()
	{
		return 1;
	}

	public override void SetStates(ColorSpaceKind2 a, ColorSpaceKind2 b)
	{
		BuildCachedMatrix(matrix);
		base.SetStates(a, b);
	}
}
