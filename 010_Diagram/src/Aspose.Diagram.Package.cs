/*
 * Builds the binary block for a window collection: a header with the client size and window count,
 * one table entry per window, then an index list. Each window's own record is encoded separately
 * and kept in chunks.
 */
using Aspose.Diagram;

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.XPath;

internal sealed class WindowWriter
{
	private WindowCollection windows;

	private RecordWriter2 writer;

	internal List<BinaryRecord> chunks = new List<BinaryRecord>();

	public WindowWriter(WindowCollection windows, RecordWriter2 writer)
	{
		this.windows = windows;
		this.writer = writer;
	}

	internal void WriteWindows()
	{
		int count = this.windows.Count;
		byte[] array = null;
		// With no windows the buffer is 40 bytes. Otherwise it holds 48 header bytes, 18 per table
		// entry, 4 per index and 4 trailing zero bytes, so two windows give 36 + 48 + 8 + 4 = 96.
		array = ((count <= 0) ? new byte[40] : new byte[count * 18 + 48 + count * 4 + 4]);
		array[0] = 40;
		int num = 8;
		// BitConverter uses machine byte order, and the sizes are cast to short, so values over
		// 32767 wrap.
		Array.Copy(BitConverter.GetBytes((short)this.windows.ClientWidth), 0, array, num, 2);
		num += 2;
		Array.Copy(BitConverter.GetBytes((short)this.windows.ClientHeight), 0, array, num, 2);
		num = 36;
		Array.Copy(BitConverter.GetBytes(count), 0, array, num, 4);
		if (count > 0)
		{
			// When there are windows, the count is written a second time at offset 40 and the
			// table starts at 48.
			num = 40;
			Array.Copy(BitConverter.GetBytes(count), 0, array, num, 4);
			num += 8;
		}
		BinaryRecord record = null;
		for (int i = 0; i < this.windows.Count; i++)
		{
			Window window = this.windows[i];
			record = new BinaryRecord();
			record.jxl(0);
			record.jxl((BinaryFormatHeader)new ShapeRecord6(42, 0, 0, 0, (short)67));
			MemoryStream memoryStream = new MemoryStream();
			RecordWriter2 windowStream = new RecordWriter2(memoryStream);
			WindowSectionWriter sectionWriter = new WindowSectionWriter(window, windowStream);
			sectionWriter.WriteWindow();
			record.jxp(memoryStream.ToArray());
			byte[] bytes = DiagramRecordBuilder.EncodeOffset(record.jxs(), record.jxo().Length, 0);
			byte[] array2 = new byte[bytes.Length + record.jxo().Length];
			Array.Copy(bytes, 0, array2, 0, bytes.Length);
			Array.Copy(record.jxo(), 0, array2, bytes.Length, record.jxo().Length);
			LzssCodec codec = new LzssCodec();
			// The encoded header and window bytes are run through LzssCodec.DecompressBytes, and
			// the result is stored on the record before its start offset is set from it.
			record.jxl(codec.DecompressBytes(new MemoryStream(array2)));
			record.jxs().SetStartOffset(record.jxn().Length);
			this.chunks.Add(record);
			// Each 18-byte table entry holds four 4-byte fields taken from the record header and a
			// 2-byte major version.
			Array.Copy(BitConverter.GetBytes(record.jxs().GetFormatCode()), 0, array, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(record.jxs().GetHeaderSize()), 0, array, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(record.jxs().GetSectorSize()), 0, array, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(record.jxs().GetStartOffset()), 0, array, num, 4);
			num += 4;
			Array.Copy(BitConverter.GetBytes(record.jxs().GetMajorVersion()), 0, array, num, 2);
			num += 2;
		}
		for (int j = 0; j < this.windows.Count; j++)
		{
			Array.Copy(BitConverter.GetBytes(j), 0, array, num, 4);
			num += 4;
		}
		this.writer.Write(array, 0, array.Length);
		this.writer.Reset();
	}
}
