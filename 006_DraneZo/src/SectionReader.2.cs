/*
 * Reads a table whose five element offsets count from its own start, after checking that its
 * signature is LutAToB. Each non-zero offset leads to one element, read in offset order: three
 * curve sets, a 12-value fixed matrix and a colour grid.
 */
using System;

internal class SectionReader : LazyLayoutBase
{
	public override void Read(BigEndianReader3 reader)
	{
		long start = reader.GetPosition();
		this.Signature = (MatrixKind)reader.ReadUIntBE();
		this.ValidateSignature();
		this.Reserved = reader.ReadUIntBE();
		this.PrimaryCount = reader.ReadByte();
		this.SecondaryCount = reader.ReadByte();
		reader.ReadUShortBE();
		uint[] offsets = reader.ReadUIntArray(5);
		// A zero offset means the element is absent and is skipped; the reader ends wherever the
		// last element read stops.
		bool flag = offsets[0] != 0u;
		if (flag)
		{
			reader.SetPosition(start + (long)((ulong)offsets[0]));
			SectionReader.ReadCurves(this.BuildTertiaryItems(), reader);
		}
		bool flag2 = offsets[1] != 0u;
		if (flag2)
		{
			reader.SetPosition(start + (long)((ulong)offsets[1]));
			this.BuildCachedMatrix(reader.ReadFixedArray(12));
		}
		bool flag3 = offsets[2] != 0u;
		if (flag3)
		{
			reader.SetPosition(start + (long)((ulong)offsets[2]));
			SectionReader.ReadCurves(this.BuildSecondaryItems(), reader);
		}
		bool flag4 = offsets[3] != 0u;
		if (flag4)
		{
			reader.SetPosition(start + (long)((ulong)offsets[3]));
			ColorGrid grid = this.BuildCachedTable(0, 0);
			grid.Load(reader);
		}
		bool flag5 = offsets[4] != 0u;
		if (flag5)
		{
			reader.SetPosition(start + (long)((ulong)offsets[4]));
			SectionReader.ReadCurves(this.BuildPrimaryItems(), reader);
		}
	}

	protected override void ValidateSignature()
	{
		bool flag = this.Signature != MatrixKind.LutAToB;
		if (flag)
		{
			throw new InvalidFormatError();
		}
	}

	private static void ReadCurves(ToneCurve[] curves, BigEndianReader3 reader)
	{
		for (byte i = 0; i < curves.Length; i++)
		{
			// The curve type is peeked and the position restored, because each curve's own Read
			// consumes its signature again.
			long position = reader.GetPosition();
			MatrixKind kind = (MatrixKind)reader.ReadUIntBE();
			reader.SetPosition(position);
			// Only the two curve kinds are accepted; any other kind throws before its slot is
			// filled.
			bool supported = kind == MatrixKind.Curve || kind == MatrixKind.ParametricCurve;
			if (!supported)
			{
				throw new NotSupportedException(StringTable5.Lookup(-845052142));
			}
			curves[i] = (ToneCurve)BinaryRecord.Create(kind);
			curves[i].Read(reader);
		}
	}
}
