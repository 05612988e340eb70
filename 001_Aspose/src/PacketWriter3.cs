/*
 * Fills the inherited record buffer syg and record type syh for one formula cell. Bytes 0 and 4
 * hold the row and column, and a value area starting at byte 8 depends on the cell's value kind.
 * Two flag bytes follow the value area. The formula bytes come next, either copied whole or
 * rebuilt into a fixed 17-byte shared form.
 */
using System;
using System.IO;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed class PacketWriter3 : RecordBase
{
	internal PacketWriter3()
	{
	}

	internal void WriteRecord(System.IO.Stream stream, int row, int column, FormulaCell cell)
	{
		int offset = 0;
		int formulaLength;
		bool isShared;
		// Shared formulas always take 17 bytes, whatever the length of avcy.
		if (cell.avdj() || cell.srs(false))
		{
			isShared = true;
			formulaLength = 17;
		}
		else
		{
			isShared = false;
			formulaLength = cell.avcy.Length;
		}
		string text;
		ValueKind5 kind = cell.avcz;
		switch (kind)
		{
			case ValueKind5.Boolean:
				// The buffer size is 8 header bytes, 1 value byte and 2 flag bytes, plus the
				// formula. A true cell sets byte 8 to 1, and a false cell leaves it 0.
				syh = 10;
				syg = new byte[11 + formulaLength];
				if ((bool)cell.avda)
				{
					syg[8] = 1;
				}
				offset = 9;
				break;
			case ValueKind5.Byte:
				syh = 11;
				syg = new byte[11 + formulaLength];
				syg[8] = (byte)cell.avda;
				offset = 9;
				break;
			// Writes the fixed byte 15 with type 11, whatever the cell value is.
			case ValueKind5.SByte:
				syh = 11;
				syg = new byte[11 + formulaLength];
				syg[8] = 15;
				offset = 9;
				break;
			case ValueKind5.Char:
				// The int in avda is decoded to a double and written at byte 8. The size 18 is 8
				// header bytes, an 8-byte double and 2 flag bytes.
				syh = 9;
				syg = new byte[18 + formulaLength];
				double decoded = NumberCodec2.DecodeDouble((int)cell.avda);
				ValueConverter.WriteDouble(syg, 8, decoded);
				offset = 16;
				break;
			case ValueKind5.Double:
				syh = 9;
				syg = new byte[18 + formulaLength];
				double number = (double)cell.avda;
				ValueConverter.WriteDouble(syg, 8, number);
				offset = 16;
				break;
			case ValueKind5.String:
				syh = 8;
				text = (string)cell.avda;
				syg = new byte[14 + text.Length * 2 + formulaLength];
				offset = 8;
				// WriteEmptyableString returns the offset just past the written string, which
				// becomes the flag position.
				offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, text);
				break;
			case ValueKind5.Empty:
				syh = 8;
				syg = new byte[14 + formulaLength];
				offset = 8;
				offset = BinaryRecordCodec.WriteEmptyableString(syg, offset, string.Empty);
				break;
		}
		ValueConverter.WriteInt32(syg, 0, row);
		ValueConverter.WriteInt32(syg, 4, column);
		// The first flag byte is 2 when avdl() holds, and 0 otherwise. Both flag bytes are then
		// skipped.
		if (cell.avdl())
		{
			syg[offset] = 2;
		}
		offset += 2;
		if (isShared)
		{
			// Rebuilds the formula from avcy bytes 5–8 and 9–10, so avcy must hold at least 11
			// bytes. The bytes in the 17-byte area that are not written stay zero.
			syg[offset] = 5;
			syg[offset + 4] = 1;
			System.Array.Copy((System.Array)cell.avcy, 5, (System.Array)syg, offset + 5, 4);
			syg[offset + 9] = 4;
			System.Array.Copy((System.Array)cell.avcy, 9, (System.Array)syg, offset + 13, 2);
		}
		else
		{
			System.Array.Copy((System.Array)cell.avcy, 0, (System.Array)syg, offset, cell.avcy.Length);
		}
	}
}
