/*
 * Ties a drawing's RecordPointer to its shape collection and to the CellWriter that owns the
 * drawing group. Linking a shape advances the pointer by one and stamps the shape with the new
 * offset. The drawing's position among the group's clusters gives its sheet index and a shape id
 * base. WriteObjectRecord serializes the pointer's slot, generation and offset as they stand when
 * it runs.
 */
using System.Collections;

internal sealed class ObjectRecord3
{
	private RecordPointer drawingId;

	private ByteBuffer extendedData;

	[FieldFlag]
	private CellWriter cellWriter;

	[FieldFlag]
	private Aspose.Cells.Drawing.ShapeCollection shapes;

	internal ObjectRecord3(Aspose.Cells.Drawing.ShapeCollection c, CellWriter e, int g)
	{
		cellWriter = e;
		shapes = c;
		drawingId = new RecordPointer(g);
	}

	internal ObjectRecord3(Aspose.Cells.Drawing.ShapeCollection c, CellWriter e, int g, int i)
	{
		cellWriter = e;
		shapes = c;
		drawingId = new RecordPointer(g, i);
	}

	internal CellWriter GetSheetContainer()
	{
		return cellWriter;
	}

	internal Aspose.Cells.WorksheetCollection GetWorksheets()
	{
		return shapes.GetWorksheets();
	}

	/// <summary>
	/// Linear search of the drawing group's clusters for the pair whose First equals this drawing's
	/// slot; returns -1 when none matches.
	/// </summary>
	internal int FindSheetIndex()
	{
		ArrayList entries = cellWriter.GetDrawingGroup().GetClusters();
		for (int i = 0; i < entries.Count; i++)
		{
			IntPair2 pair = (IntPair2)entries[i];
			if (pair.First == GetDrawingId().GetSlot())
			{
				return i;
			}
		}
		return -1;
	}

	internal void UpdateObjectId(int c)
	{
		GetDrawingId().Rebind(this, GetSheetContainer(), c);
	}

	/// <summary>
	/// Returns 0 when no image bytes are given; otherwise returns the AddImage result plus one, so
	/// a result of 0 yields 1.
	/// </summary>
	internal int LinkShapeWithImage(Aspose.Cells.Drawing.Shape c, byte[] e)
	{
		GetDrawingId().Advance(GetSheetContainer(), 1);
		c.GetShapeRecord().GetProperties().SetShapeOffset(GetDrawingId().GetOffset());
		if (e != null)
		{
			return cellWriter.AddImage(e, (string)null) + 1;
		}
		return 0;
	}

	internal void LinkShape(Aspose.Cells.Drawing.Shape c)
	{
		GetDrawingId().Advance(GetSheetContainer(), 1);
		c.GetShapeRecord().GetProperties().SetShapeOffset(GetDrawingId().GetOffset());
	}

	internal RecordPointer GetDrawingId()
	{
		return drawingId;
	}

	internal ByteBuffer GetExtendedData()
	{
		if (extendedData == null)
		{
			extendedData = new ByteBuffer();
		}
		return extendedData;
	}

	/// <summary>
	/// Starts at 48 and adds 90 per form-control entry. A combo box counts one entry per drop-down
	/// of an AutoFilter owner, one per page field of a PivotTable owner, or else one. Other shapes
	/// add their own drawing length. Example: one combo box whose AutoFilter has 3 drop-downs gives
	/// 48 + 270 = 318.
	/// </summary>
	internal uint ComputeDrawingLength()
	{
		long num = 48L;
		foreach (Aspose.Cells.Drawing.Shape item in shapes)
		{
			if (item.IsFormControl())
			{
				if (item.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.ComboBox)
				{
					object obj = ((Aspose.Cells.Drawing.ComboBox)item).GetDropDownOwner();
					if (obj is Aspose.Cells.AutoFilter)
					{
						num += ((Aspose.Cells.AutoFilter)obj).GetDropDownCount() * 90;
					}
					else if (obj is Aspose.Cells.Pivot.PivotTable)
					{
						Aspose.Cells.Pivot.PivotTable pivotTable = (Aspose.Cells.Pivot.PivotTable)obj;
						num += pivotTable.PageFields.Count * 90;
					}
					else
					{
						num += 90L;
					}
				}
				else
				{
					num += 90L;
				}
			}
			else
			{
				num += item.GetDrawingLength();
			}
		}
		return (uint)num;
	}

	internal int GetRecordLength()
	{
		int num = GetDrawingId().GetEntrySize() + 8 + 8;
		if (extendedData != null)
		{
			num += extendedData.GetBufferLength();
		}
		return num;
	}

	/// <summary>
	/// Same search as FindSheetIndex, mapped to (index + 1) * 1024. Cluster 2 gives 3072, and both
	/// cluster 0 and no match give 1024.
	/// </summary>
	internal int GetShapeIdOffset()
	{
		ArrayList entries = cellWriter.GetDrawingGroup().GetClusters();
		for (int i = 0; i < entries.Count; i++)
		{
			IntPair2 pair = (IntPair2)entries[i];
			if (pair.First == GetDrawingId().GetSlot())
			{
				return (i + 1) * 1024;
			}
		}
		return 1024;
	}

	internal int GetSheetIdentifier()
	{
		return cellWriter.GetDrawingIndex((int)GetDrawingId().GetSlot());
	}

	/// <summary>
	/// Writes six 8-byte headers and returns e + 80. Three headers are followed by bodies:
	/// generation and offset, 16 untouched bytes, and the shape id base plus the value 5. g and i
	/// fill the lengths of the first and third headers. Bytes not assigned here keep c's existing
	/// contents.
	/// </summary>
	internal int WriteObjectRecord(byte[] c, int e, int g, int i)
	{
		c[e] = 15;
		c[e + 2] = 2;
		c[e + 3] = 240;
		System.Array.Copy(System.BitConverter.GetBytes(g), 0, c, e + 4, 4);
		e += 8;
		System.Array.Copy(System.BitConverter.GetBytes((ushort)(0u | ((uint)GetDrawingId().GetSlot() << 4))), 0, c, e, 2);
		c[e + 2] = 8;
		c[e + 3] = 240;
		c[e + 4] = 8;
		e += 8;
		System.Array.Copy(System.BitConverter.GetBytes(GetDrawingId().GetGeneration()), 0, c, e, 4);
		System.Array.Copy(System.BitConverter.GetBytes(GetDrawingId().GetOffset()), 0, c, e + 4, 4);
		e += 8;
		c[e] = 15;
		c[e + 2] = 3;
		c[e + 3] = 240;
		System.Array.Copy(System.BitConverter.GetBytes(i), 0, c, e + 4, 4);
		e += 8;
		c[e] = 15;
		c[e + 2] = 4;
		c[e + 3] = 240;
		c[e + 4] = 40;
		e += 8;
		c[e] = 1;
		c[e + 2] = 9;
		c[e + 3] = 240;
		c[e + 4] = 16;
		e += 24;
		c[e] = 2;
		c[e + 2] = 10;
		c[e + 3] = 240;
		c[e + 4] = 8;
		e += 8;
		System.Array.Copy(System.BitConverter.GetBytes(GetShapeIdOffset()), 0, c, e, 4);
		c[e + 4] = 5;
		return e + 8;
	}
}
