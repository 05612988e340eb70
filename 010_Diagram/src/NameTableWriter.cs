/*
 * Serializes each name into its own record, then writes one table describing them to the writer
 * and flushes. The table holds a 32-byte header, 18 bytes per record with its header fields, and 4
 * bytes per name filled by WriteSequentialIndices; e.g. 3 names give 54 + 12 + 32 = 98 bytes. The
 * built records stay in records for the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

internal sealed class NameTableWriter
{
	private StringCollection names;
	private RecordWriter2 writer;
	internal List<BinaryRecord> records = new List<BinaryRecord>();

	public NameTableWriter(StringCollection names, RecordWriter2 writer)
	{
		this.names = names;
		this.writer = writer;
	}

	internal void Write()
	{
		int count = names.Count;
		byte[] table = new byte[count * 18 + count * 4 + 32];
		table[0] = 24;
		Array.Copy(BitConverter.GetBytes(-1), 0, table, 8, 4);
		Array.Copy(BitConverter.GetBytes(count), 0, table, 20, 4);
		// Entries start after the header at byte 32; the count is stored both at 20 and at 24.
		int offset = 24;
		Array.Copy(BitConverter.GetBytes(count), 0, table, offset, 4);
		offset += 8;
		BinaryRecord record = null;
		for (int index = 0; index < names.Count; index++)
		{
			string name = names[index];
			record = new BinaryRecord();
			record.SetType(0);
			// NameRecordWriter writes each name into a fresh memory stream to get its bytes.
			MemoryStream stream = new MemoryStream();
			RecordWriter2 nameWriter = new RecordWriter2(stream);
			NameRecordWriter nameRecordWriter = new NameRecordWriter(name, nameWriter);
			nameRecordWriter.WriteTo();
			byte[] bytes = stream.ToArray();
			// Outputs of 18 bytes or more get an EncodeOffset prefix, go through LzssCodec and use
			// format code 71; shorter ones are stored as they are with code 69.
			if (bytes.Length >= 18)
			{
				record.SetUncompressedData(bytes);
				record.SetHeader(new ShapeRecord6(51, 0, 0, 0, 71));
				byte[] prefix = DiagramRecordBuilder.EncodeOffset(record.GetHeader(), record.GetUncompressedData().Length, 0);
				byte[] combined = new byte[prefix.Length + record.GetUncompressedData().Length];
				Array.Copy(prefix, 0, combined, 0, prefix.Length);
				Array.Copy(record.GetUncompressedData(), 0, combined, prefix.Length, record.GetUncompressedData().Length);
				LzssCodec codec = new LzssCodec();
				record.SetData(codec.DecompressBytes(new MemoryStream(combined)));
			}
			else
			{
				record.SetHeader(new ShapeRecord6(51, 0, 0, 0, 69));
				record.SetData(bytes);
			}
			// The start-offset field is set to the final data length, and that value is what the
			// table entry records.
			record.GetHeader().SetStartOffset(record.GetData().Length);
			records.Add(record);
			// Each entry is 4 + 4 + 4 + 4 + 2 = 18 bytes, matching the per-name size reserved
			// above.
			Array.Copy(BitConverter.GetBytes(record.GetHeader().GetFormatCode()), 0, table, offset, 4);
			offset += 4;
			Array.Copy(BitConverter.GetBytes(record.GetHeader().GetHeaderSize()), 0, table, offset, 4);
			offset += 4;
			Array.Copy(BitConverter.GetBytes(record.GetHeader().GetSectorSize()), 0, table, offset, 4);
			offset += 4;
			Array.Copy(BitConverter.GetBytes(record.GetHeader().GetStartOffset()), 0, table, offset, 4);
			offset += 4;
			Array.Copy(BitConverter.GetBytes(record.GetHeader().GetMajorVersion()), 0, table, offset, 2);
			offset += 2;
		}
		DiagramRecordBuilder.WriteSequentialIndices(table, offset, count);
		writer.Write(table, 0, table.Length);
		writer.Flush();
	}
}
