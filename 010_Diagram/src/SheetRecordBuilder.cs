/// <summary>
/// Serialises a document sheet as an ordered list of binary chunks: a root record, a sheet record
/// with style IDs, a list record, document properties, optional user and reviewer sections, a name
/// list for the sheet and a default shape, then that shape's chunks. Local counters number list
/// records and entries in order, so adding a section shifts later indices.
/// </summary>
internal sealed class SheetRecordBuilder
{
	private Aspose.Diagram.DocumentSheet documentSheet;

	private RecordWriter2 writer;

	private FormulaParser formulaParser;

	internal RecordNode ExistingReader;

	public SheetRecordBuilder(Aspose.Diagram.DocumentSheet documentSheet, RecordWriter2 outStream, FormulaParser formulaParser)
	{
		this.documentSheet = documentSheet;
		this.writer = outStream;
		this.formulaParser = formulaParser;
	}

	internal void WriteRecords()
	{
		System.Collections.Generic.List<BinaryChunk2> chunks = this.BuildRecords();
		foreach (BinaryChunk2 chunk in chunks)
		{
			// Null chunks are skipped, each chunk writes only its first GetLength() bytes, and the
			// writer is flushed once at the end.
			if (chunk != null)
			{
				this.writer.Write(chunk.GetBuffer(), 0, chunk.GetLength());
			}
		}
		this.writer.Flush();
	}

	internal System.Collections.Generic.List<BinaryChunk2> BuildRecords()
	{
		System.Collections.Generic.List<BinaryChunk2> list = new System.Collections.Generic.List<BinaryChunk2>();
		// The root lists entries 0, 1 and 2 with a count of 3, giving a 40-byte data block.
		list.Add(this.CreateRootRecord(new int[3]
		{
			0,
			1,
			2
		}, 3));
		int num = this.CountListEntries();
		// The sheet count is 1 plus one per non-empty Users or Reviewers collection, e.g. 3 when
		// both exist.
		list.Add(this.CreateSheetRecord(0, num));
		int num2 = 0;
		int num3 = this.CountVersionEntries();
		// num2 numbers the list records: this one takes 0, users take 1, and reviewers take 1 or
		// 2.
		list.Add(DiagramRecordBuilder.CreateVertexListRecord(104, num2++, 2, num3));
		int num4 = 0;
		BinaryChunk2 item = DiagramRecordBuilder.BuildDocPropsSection(this.documentSheet.DocProps.Copy(), num4++, 3);
		list.Add(item);
		if (this.documentSheet.Users.Count > 0)
		{
			int[] array = new int[this.documentSheet.Users.Count];
			for (int i = 0; i < this.documentSheet.Users.Count; i++)
			{
				array[i] = this.documentSheet.Users[i].ID;
			}
			list.Add(DiagramRecordBuilder.BuildMaxIdRecord(num2++, 2, array));
			num4 = 0;
			System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
			foreach (Aspose.Diagram.User user in this.documentSheet.Users)
			{
				// Users with NameOffset -1 are left out of the name list, which is omitted if it
				// ends up empty; each user still gets its own record.
				if (user.NameOffset != -1)
				{
					arrayList.Add(new RgbColor(user.ID, user.NameOffset, user.NameLength));
				}
			}
			if (arrayList.Count > 0)
			{
				list.Add(DiagramRecordBuilder.CreateIdListRecord(num4++, 3, arrayList));
			}
			foreach (Aspose.Diagram.User user2 in this.documentSheet.Users)
			{
				list.Add(DiagramRecordBuilder.BuildUserRecord(user2, user2.ID, 3));
			}
		}
		if (this.documentSheet.Reviewers.Count > 0)
		{
			int[] array2 = new int[this.documentSheet.Reviewers.Count];
			for (int j = 0; j < this.documentSheet.Reviewers.Count; j++)
			{
				array2[j] = j;
			}
			list.Add(DiagramRecordBuilder.CreateIndexedListRecord(116, num2++, 2, array2));
			num4 = 0;
			int num5 = 0;
			foreach (Aspose.Diagram.Reviewer reviewer in this.documentSheet.Reviewers)
			{
				list.Add(DiagramRecordBuilder.CreateReviewerChunk(reviewer, num5++, 3, this.documentSheet.GetDiagram()));
			}
		}
		System.Collections.ArrayList arrayList2 = new System.Collections.ArrayList();
		// Entries 0 and 2 pair the sheet and the default shape with their name offsets and
		// lengths.
		arrayList2.Add(new RgbColor(0, this.documentSheet.NameOffset, this.documentSheet.NameLength));
		Aspose.Diagram.Shape shape = DiagramRecordBuilder.CreateDefaultShape();
		arrayList2.Add(new RgbColor(2, shape.NameOffset, shape.NameLength));
		list.Add(DiagramRecordBuilder.CreateIdListRecord(1, (short)1, arrayList2));
		ShapeChunkWriter shapeWriter = new ShapeChunkWriter(shape, null, this.formulaParser);
		list.AddRange((System.Collections.Generic.IEnumerable<BinaryChunk2>)shapeWriter.BuildChunks((int)shape.ID, (short)1));
		return list;
	}

	private int CountListEntries()
	{
		int num = 1;
		if (this.documentSheet.Users.Count > 0)
		{
			num++;
		}
		if (this.documentSheet.Reviewers.Count > 0)
		{
			num++;
		}
		return num;
	}

	private int CountVersionEntries()
	{
		int num = 0;
		num++;
		return num;
	}

	private BinaryChunk2 CreateRootRecord(int[] lines, int lineCount)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		// Size starts at 28 bytes; one line adds 4, and n ≥ 2 lines add 8 + (n−2)×4, e.g. 3 lines
		// give 28+8+4 = 40.
		int num = 28;
		if (lines.Length == 1)
		{
			num += 4;
		}
		else if (lines.Length > 1)
		{
			num = num + 8 + (lines.Length - 2) * 4;
		}
		chunk.SetHeader(new BinaryRecord8(-1, num, 49, lineCount, 0, 0));
		byte[] array = new byte[num];
		array[0] = 28;
		// Bytes 4–7 hold lineCount×4; bytes 24–27 and 28–31 hold the entry count and lineCount if
		// any entries exist.
		System.Array.Copy(System.BitConverter.GetBytes(lineCount * 4), 0, array, 4, 4);
		if (lines.Length > 0)
		{
			System.Array.Copy(System.BitConverter.GetBytes(lines.Length), 0, array, 24, 4);
			System.Array.Copy(System.BitConverter.GetBytes(lineCount), 0, array, 28, 4);
		}
		if (lines.Length > 1)
		{
			DiagramRecordBuilder.WriteIndexArray(array, 36, lines);
		}
		chunk.SetData(array);
		byte[] array2 = new byte[8];
		// The trailer keeps the last two entries, e.g. [0,1,2] stores 1 then 2; a single entry
		// fills only the second slot.
		if (lines.Length == 1)
		{
			System.Array.Copy(System.BitConverter.GetBytes(lines[0]), 0, array2, 4, 4);
		}
		else if (lines.Length > 1)
		{
			System.Array.Copy(System.BitConverter.GetBytes(lines[lines.Length - 2]), 0, array2, 0, 4);
			System.Array.Copy(System.BitConverter.GetBytes(lines[lines.Length - 1]), 0, array2, 4, 4);
		}
		chunk.SetTrailer(array2);
		chunk.SetExtension(new byte[4]);
		return chunk;
	}

	private BinaryChunk2 CreateSheetRecord(int id, int lineCount)
	{
		BinaryChunk2 chunk = new BinaryChunk2();
		chunk.SetHeader(new BinaryRecord8(id, 68, 79, lineCount, 1, 84));
		byte[] array = new byte[68];
		array[0] = 68;
		// Marks eleven 4-byte slots at offsets 10 to 50 with -1 before three of them are
		// overwritten with style IDs.
		for (int i = 10; i < 54; i += 4)
		{
			System.Array.Copy(System.BitConverter.GetBytes(-1), 0, array, i, 4);
		}
		int num = 0;
		int num2 = 0;
		int num3 = 0;
		// A missing style writes 0, not -1, into its slot: fill at offset 34, line at 42 and text
		// at 50.
		if (this.documentSheet.LineStyle != null)
		{
			num = this.documentSheet.LineStyle.ID;
		}
		System.Array.Copy(System.BitConverter.GetBytes(num), 0, array, 42, 4);
		if (this.documentSheet.FillStyle != null)
		{
			num2 = this.documentSheet.FillStyle.ID;
		}
		System.Array.Copy(System.BitConverter.GetBytes(num2), 0, array, 34, 4);
		if (this.documentSheet.TextStyle != null)
		{
			num3 = this.documentSheet.TextStyle.ID;
		}
		System.Array.Copy(System.BitConverter.GetBytes(num3), 0, array, 50, 4);
		chunk.SetData(array);
		byte[] array2 = new byte[8];
		System.Array.Copy(System.BitConverter.GetBytes(lineCount), 0, array2, 0, 4);
		chunk.SetTrailer(array2);
		chunk.SetExtension(new byte[4]);
		return chunk;
	}
}
