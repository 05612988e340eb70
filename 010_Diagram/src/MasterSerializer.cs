/*
 * Serializes a Master as one binary block made of a 72-byte header of master attributes, a record
 * count, and an 18-byte header for each record slot. Included shapes, nested ones too, are
 * flattened and sorted. Slot 0 holds the page sheet, each shape ID gets its own slot, and all-zero
 * placeholders fill the gaps. The icon record takes slot 1 when it is free and otherwise goes
 * last. Every built record is kept in records. WriteExistingRecords is a separate path that
 * rebuilds the children of source and rewrites their headers into the source's own bytes.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class MasterSerializer
{
	private Master master;
	private RecordWriter2 writer;
	private FormulaParser parser;
	internal RecordNode source;
	internal List<BinaryRecord> records = new List<BinaryRecord>();

	public MasterSerializer(Master master, RecordWriter2 writer, FormulaParser parser)
	{
		this.master = master;
		this.writer = writer;
		this.parser = parser;
	}

	internal void WriteMaster()
	{
		byte[] data = null;
		// The slot loop below needs ascending shape IDs, which is why the list is sorted first.
		System.Collections.ArrayList shapes = this.CollectShapes(this.master.Shapes);
		shapes.Sort(new ShapeIdComparer());
		int count = this.GetRecordCount(shapes);
		// Example: IDs 1, 2 and 5 give 5+1=6 slots, plus one because ID 1 pushes the icon to the
		// end, for 7 in total. IDs 3 and 4 give 5 slots, with the icon in slot 1 and a placeholder
		// in slot 2.
		if (shapes.Count == 0)
		{
			count++;
		}
		else if (shapes.Count > 0 && ((Shape)shapes[0]).ID == 1L)
		{
			count++;
		}
		// The buffer holds the header, 8 bytes starting with the count, 18 bytes per record
		// header, and 4 extra bytes. For example, 7 records need 210 bytes.
		data = new byte[count * 18 + 72 + 8 + 4];
		data[0] = 72;
		this.WriteHeader(data);
		int offset = 72;
		Array.Copy(BitConverter.GetBytes(count), 0, data, offset, 4);
		offset += 8;
		int lastId;
		bool iconWritten = false;
		BinaryRecord item = this.CreatePageSheetRecord(null);
		this.records.Add(item);
		DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
		offset += 18;
		lastId = 0;
		// The icon goes into slot 1 when there are no shapes or when the first shape's ID is above
		// 1.
		if (shapes.Count == 0 || ((Shape)shapes[0]).ID > (long)(lastId + 1))
		{
			item = this.CreateIconRecord();
			this.records.Add(item);
			DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
			offset += 18;
			lastId++;
			iconWritten = true;
		}
		foreach (Shape shape in shapes)
		{
			int shapeId = (int)shape.ID;
			// Each missing ID between the previous slot and this shape gets a placeholder. For
			// example, after ID 2, a shape with ID 5 adds two placeholders, one for 3 and one for
			// 4.
			if (lastId + 1 != shapeId)
			{
				for (int i = 0; i < shapeId - 1 - lastId; i++)
				{
					item = new BinaryRecord();
					item.Set(new ShapeRecord6(0, 0, 0, 0, 0));
					this.records.Add(item);
					DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
					offset += 18;
				}
			}
			if (shape.Type == TypeValue.Group)
			{
				item = this.CreateGroupShapeRecord(shape, null);
				this.records.Add(item);
				DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
				offset += 18;
			}
			else if (shape.Type == TypeValue.Foreign)
			{
				item = this.CreateForeignShapeRecord(shape, null);
				this.records.Add(item);
				DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
				offset += 18;
			}
			else
			{
				item = this.CreateShapeRecord(shape, null);
				this.records.Add(item);
				DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
				offset += 18;
			}
			lastId = shapeId;
		}
		if (!iconWritten)
		{
			item = this.CreateIconRecord();
			this.records.Add(item);
			DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
			offset += 18;
		}
		// Only the record headers are in data. The records' contents stay in the records list.
		this.writer.Write(data, 0, data.Length);
		this.writer.Flush();
	}

	/// <summary>
	/// Depth-first and pre-order: each included shape is followed by its own included sub-shapes. A
	/// shape that is not included drops its whole subtree.
	/// </summary>
	private System.Collections.ArrayList CollectShapes(ShapeCollection shapes)
	{
		System.Collections.ArrayList result = new System.Collections.ArrayList();
		foreach (Shape shape in shapes)
		{
			if (shape.IsIncluded())
			{
				result.Add(shape);
				if (shape.Shapes != null && shape.Shapes.Count > 0)
				{
					result.AddRange(this.CollectShapes(shape.Shapes));
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Fills fixed header offsets from the master's attributes, and untouched bytes stay zero. Only
	/// the first 6 bytes of UniqueID are stored, at offsets 18 and 22.
	/// </summary>
	private void WriteHeader(byte[] data)
	{
		data[12] = (byte)this.master.AlignName;
		if (this.master.UniqueID != System.Guid.Empty)
		{
			byte[] bytes = this.master.UniqueID.ToByteArray();
			Array.Copy(bytes, 0, data, 18, 4);
			Array.Copy(bytes, 4, data, 22, 2);
		}
		data[42] = (byte)this.master.IconSize;
		DiagramRecordBuilder.WriteBool(data, 40, this.master.IconUpdate);
		DiagramRecordBuilder.WriteBool(data, 46, this.master.MatchByName);
		Array.Copy(BitConverter.GetBytes(this.master.PatternFlags), 0, data, 48, 4);
		// This must run after the PatternFlags copy. Otherwise the flags' second byte would
		// overwrite the 128 in byte 49.
		if (this.master.Hidden == BOOL.True)
		{
			data[49] = 128;
		}
		if (this.master.BaseID != System.Guid.Empty)
		{
			// BaseID is split into the 4-, 2-, 2- and 8-byte groups that ToByteArray returns, and
			// these are stored at offsets 56, 52, 54 and 32.
			byte[] bytes = this.master.BaseID.ToByteArray();
			Array.Copy(bytes, 0, data, 56, 4);
			Array.Copy(bytes, 4, data, 52, 2);
			Array.Copy(bytes, 6, data, 54, 2);
			data[32] = bytes[8];
			data[33] = bytes[9];
			data[34] = bytes[10];
			data[35] = bytes[11];
			data[36] = bytes[12];
			data[37] = bytes[13];
			data[38] = bytes[14];
			data[39] = bytes[15];
		}
		Array.Copy(BitConverter.GetBytes(-1), 0, data, 26, 4);
	}

	/// <summary>
	/// Returns the last shape's ID plus one, or 1 when there are no shapes. The list must already
	/// be sorted for the last shape to have the highest ID.
	/// </summary>
	private int GetRecordCount(System.Collections.ArrayList shapes)
	{
		int count = 0;
		count++;
		if (shapes.Count > 0)
		{
			count = (int)((Shape)shapes[shapes.Count - 1]).ID + 1;
		}
		return count;
	}

	/// <summary>
	/// Rebuilds a record for each child of source, adds it to records, and rewrites every header in
	/// records into the source bytes starting at offset 80, then writes those bytes. Without a
	/// source, only Flush runs.
	/// </summary>
	internal void WriteExistingRecords()
	{
		int offset = 0;
		byte[] data = null;
		if (this.source != null)
		{
			foreach (RecordNode child in this.source.GetChildren())
			{
				BinaryRecord record = DiagramWriter4.BuildChunkTree(child, 0);
				if (child.GetHeader().GetFormatCode() == 23 || child.GetHeader().GetFormatCode() == 33 || child.GetHeader().GetFormatCode() == 36)
				{
					record.SetContent(4);
				}
				this.records.Add(record);
			}
			data = this.source.GetReader().GetBytes();
			offset = 72;
			offset += 8;
			foreach (BinaryRecord item in this.records)
			{
				DiagramRecordBuilder.WriteRecordHeader(data, item.GetHeader(), offset);
				offset += 18;
			}
		}
		if (data != null)
		{
			this.writer.Write(data, 0, data.Length);
		}
		this.writer.Flush();
	}

	/// <summary>
	/// Uses the master's icon after IconConverter, or DefaultIcon when the master has no icon or
	/// conversion returns null. A header encoding the content length is prepended, the combined
	/// bytes go through LzssCodec.DecompressBytes, and the length of the result becomes the
	/// header's start offset.
	/// </summary>
	private BinaryRecord CreateIconRecord()
	{
		BinaryRecord record = new BinaryRecord();
		record.Set(new ShapeRecord6(35, 0, 0, 0, 66));
		byte[] icon = null;
		if (this.master.Icon != null && this.master.Icon.Length > 0)
		{
			icon = IconConverter.ConvertIcon(this.master.Icon);
			if (icon == null)
			{
				icon = IconConverter.DefaultIcon;
			}
		}
		else
		{
			icon = IconConverter.DefaultIcon;
		}
		record.SetContent(icon);
		byte[] header = DiagramRecordBuilder.EncodeOffset(record.GetHeader(), record.GetContent().Length, 0);
		byte[] combined = new byte[header.Length + record.GetContent().Length];
		Array.Copy(header, 0, combined, 0, header.Length);
		Array.Copy(record.GetContent(), 0, combined, header.Length, record.GetContent().Length);
		LzssCodec codec = new LzssCodec();
		record.Set(codec.DecompressBytes(new System.IO.MemoryStream(combined)));
		record.GetHeader().SetStartOffset(record.GetData().Length);
		return record;
	}

	/// <summary>
	/// Writes the page sheet through PageSheetWriter4 into a memory stream and keeps those bytes as
	/// content. It passes them through LzssCodec.DecompressBytes to form the record data and marks
	/// the record with Set(true). The group and shape builders below follow the same steps with
	/// ShapeChunkWriter and their own ShapeRecord6 codes.
	/// </summary>
	private BinaryRecord CreatePageSheetRecord(RecordNode node)
	{
		BinaryRecord record = new BinaryRecord();
		record.Set(0);
		record.Set(new ShapeRecord6(70, 0, 0, 0, 214));
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		RecordWriter2 recordWriter = new RecordWriter2(stream);
		PageSheetWriter4 sheetWriter = new PageSheetWriter4(this.master.PageSheet, recordWriter, this.parser);
		sheetWriter.source = node;
		sheetWriter.WriteAll();
		record.SetContent(stream.ToArray());
		LzssCodec codec = new LzssCodec();
		record.Set(codec.DecompressBytes(new System.IO.MemoryStream(record.GetContent())));
		record.Set(true);
		return record;
	}

	private BinaryRecord CreateGroupShapeRecord(Shape shape, RecordNode node)
	{
		BinaryRecord record = new BinaryRecord();
		record.Set(0);
		record.Set(new ShapeRecord6(71, 0, 0, 0, 214));
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		RecordWriter2 recordWriter = new RecordWriter2(stream);
		ShapeChunkWriter shapeWriter = new ShapeChunkWriter(shape, recordWriter, this.parser);
		shapeWriter.buffer = node;
		shapeWriter.WriteAll();
		record.SetContent(stream.ToArray());
		LzssCodec codec = new LzssCodec();
		record.Set(codec.DecompressBytes(new System.IO.MemoryStream(record.GetContent())));
		record.Set(true);
		return record;
	}

	private BinaryRecord CreateShapeRecord(Shape shape, RecordNode node)
	{
		BinaryRecord record = new BinaryRecord();
		record.Set(0);
		record.Set(new ShapeRecord6(72, 0, 0, 0, 214));
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		RecordWriter2 recordWriter = new RecordWriter2(stream);
		ShapeChunkWriter shapeWriter = new ShapeChunkWriter(shape, recordWriter, this.parser);
		shapeWriter.buffer = node;
		shapeWriter.WriteAll();
		record.SetContent(stream.ToArray());
		LzssCodec codec = new LzssCodec();
		record.Set(codec.DecompressBytes(new System.IO.MemoryStream(record.GetContent())));
		record.Set(true);
		return record;
	}

	/// <summary>
	/// Same steps as the other builders, but it uses ShapeDataWriter2.BuildShapeRecords and also
	/// attaches the writer's records to the result.
	/// </summary>
	private BinaryRecord CreateForeignShapeRecord(Shape shape, RecordNode node)
	{
		BinaryRecord record = new BinaryRecord();
		record.Set(0);
		record.Set(new ShapeRecord6(78, 0, 0, 0, 82));
		System.IO.MemoryStream stream = new System.IO.MemoryStream();
		RecordWriter2 recordWriter = new RecordWriter2(stream);
		ShapeDataWriter2 dataWriter = new ShapeDataWriter2(shape, recordWriter, this.parser);
		dataWriter.childShapes = node;
		dataWriter.BuildShapeRecords();
		record.SetContent(stream.ToArray());
		LzssCodec codec = new LzssCodec();
		record.Set(codec.DecompressBytes(new System.IO.MemoryStream(record.GetContent())));
		record.Set(true);
		record.Set(dataWriter.records);
		return record;
	}
}
