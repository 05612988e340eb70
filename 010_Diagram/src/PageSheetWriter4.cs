/*
 * Turns a PageSheet into an ordered list of BinaryChunk2 records and hands them to a
 * RecordWriter2. BuildRecords lays the records out from scratch: a page-sheet chunk, a 104 list
 * with page properties and the optional ruler grid, page layout and print entries, then optional
 * user, layer, annotation and shape lists and a shape reference list. BuildRecordsFrom instead
 * walks an existing block sequence, rebuilding recognised blocks from the current PageSheet and
 * copying the rest unchanged. Lists sit at level + 1 and their entries at level + 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class PageSheetWriter4
{
	private PageSheet pageSheet;

	private RecordWriter2 writer;

	private FormulaParser parser;

	internal RecordNode recordNode;
	public PageSheetWriter4(PageSheet pageSheet, RecordWriter2 writer, FormulaParser parser)
	{
		this.pageSheet = pageSheet;
		this.writer = writer;
		this.parser = parser;
	}
	/// <summary>
	/// Builds the top-level form (pageId -1, level 0), passes each chunk to yun in order, then
	/// calls yup once after the last.
	/// </summary>
	internal void WriteAll()
	{
		List<BinaryChunk2> chunks = this.BuildRecords(-1, 0);
		foreach (BinaryChunk2 chunk in chunks)
		{
			this.writer.yun(chunk.acls(), 0, chunk.aclr());
		}

		this.writer.yup();
	}
	/// <summary>
	/// pageId -1 gives the page-sheet chunk zero parent level and flags and takes page properties
	/// from aerq; any other id uses aerp.
	/// </summary>
	internal List<BinaryChunk2> BuildRecords(int pageId, short level)
	{
		List<BinaryChunk2> chunks = new List<BinaryChunk2>();
		int itemIndex = 0;
		int listIndex = 0;
		int userIndex;
		int layerIndex;
		int annotationIndex;
		// Collects an (ID, afmu, afmv) triple for each shape that passes afov and has afmu other
		// than -1; it is gathered first because a non-empty result adds one section to the header
		// count.
		System.Collections.ArrayList shapeRefs = new System.Collections.ArrayList();
		foreach (Shape shape in this.pageSheet.aest())
		{
			if (shape.afov())
			{
				if (shape.afmu != -1)
				{
					shapeRefs.Add(new RgbColor((int)shape.ID, shape.afmu, shape.afmv));
				}
			}
		}

		// Example: 2 users, no layers, 1 annotation and afqm 3 give 4 from CountSections, and one
		// shape reference raises it to 5.
		int sectionCount = this.CountSections();
		if (shapeRefs.Count > 0)
		{
			sectionCount++;
		}

		chunks.Add(this.CreatePageSheetChunk(sectionCount, pageId, level));
		// listIndex numbers lists in emission order, so the 104 list is always 0 and the next
		// present list takes 1; itemIndex restarts at 0 inside each list.
		listIndex = 0;
		int pagePropsCount = this.CountPagePropsEntries();
		// The count comes from CountPagePropsEntries, which tests the same three conditions as the
		// optional entries below; changing one side without the other breaks the count.
		chunks.Add(DiagramRecordBuilder.CreateVertexListRecord(104, listIndex++, (short)(level + 1), pagePropsCount));
		itemIndex = 0;
		PageProps pageProps = null;
		if (pageId == -1)
		{
			pageProps = this.pageSheet.PageProps.aerq();
		}
		else
		{
			pageProps = this.pageSheet.PageProps.aerp();
		}

		chunks.Add(DiagramRecordBuilder.BuildPageSheetRecord(this.pageSheet, pageProps, itemIndex++, (short)(level + 2)));
		// Ruler grid and print properties are written from afes and aewb here, while
		// BuildRecordsFrom passes the objects themselves.
		if (!this.pageSheet.RulerGrid.afer())
		{
			chunks.Add(DiagramRecordBuilder.BuildRulerGridSection(this.pageSheet.RulerGrid.afes(), itemIndex++, (short)(level + 2), this.parser));
		}

		if (!this.pageSheet.PageLayout.aeqo())
		{
			chunks.Add(DiagramRecordBuilder.BuildPageLayoutRecord(this.pageSheet.PageLayout, itemIndex++, (short)(level + 2), this.parser));
		}

		if (!this.pageSheet.PrintProps.aewa())
		{
			chunks.Add(DiagramRecordBuilder.BuildPrintPropsRecord(this.pageSheet.PrintProps.aewb(), itemIndex++, (short)(level + 2), this.parser));
		}

		if (this.pageSheet.Users.Count > 0)
		{
			int[] userIds = new int[this.pageSheet.Users.Count];
			for (userIndex = 0; userIndex < this.pageSheet.Users.Count; userIndex++)
			{
				userIds[userIndex] = this.pageSheet.Users[userIndex].ID;
			}

			chunks.Add(DiagramRecordBuilder.CreateIndexedListRecord(103, listIndex++, (short)(level + 1), userIds));
			itemIndex = 0;
			System.Collections.ArrayList userRefs = new System.Collections.ArrayList();
			foreach (User user in this.pageSheet.Users)
			{
				if (user.agcw != -1)
				{
					userRefs.Add(new RgbColor(user.ID, user.agcw, user.agcx));
				}
			}

			// When present, the user reference record is the first entry of the user list and
			// takes item index 0.
			if (userRefs.Count > 0)
			{
				chunks.Add(DiagramRecordBuilder.CreateIdListRecord(itemIndex++, (short)(level + 2), userRefs));
			}

			foreach (User user in this.pageSheet.Users)
			{
				// User records are numbered by user.ID rather than itemIndex; layer and annotation
				// records below use IX the same way.
				chunks.Add(DiagramRecordBuilder.BuildUserRecord(user, user.ID, (short)(level + 2)));
			}
		}

		if (this.pageSheet.Layers.Count > 0)
		{
			int[] layerIds = new int[this.pageSheet.Layers.Count];
			for (layerIndex = 0; layerIndex < this.pageSheet.Layers.Count; layerIndex++)
			{
				layerIds[layerIndex] = this.pageSheet.Layers[layerIndex].IX;
			}

			chunks.Add(DiagramRecordBuilder.CreateIndexedListRecord(111, listIndex++, (short)(level + 1), layerIds));
			itemIndex = 0;
			foreach (Layer layer in this.pageSheet.Layers)
			{
				chunks.Add(DiagramRecordBuilder.CreateLayerRecord(layer, layer.IX, (short)(level + 2)));
			}
		}

		if (this.pageSheet.Annotations.Count > 0)
		{
			int[] annotationIds = new int[this.pageSheet.Annotations.Count];
			for (annotationIndex = 0; annotationIndex < this.pageSheet.Annotations.Count; annotationIndex++)
			{
				annotationIds[annotationIndex] = this.pageSheet.Annotations[annotationIndex].IX;
			}

			chunks.Add(DiagramRecordBuilder.CreateIndexedListRecord(117, listIndex++, (short)(level + 1), annotationIds));
			itemIndex = 0;
			foreach (Annotation annotation in this.pageSheet.Annotations)
			{
				chunks.Add(DiagramRecordBuilder.CreateAnnotationChunk(annotation, annotation.IX, (short)(level + 2), this.parser));
			}
		}

		// The list count is afqm, while entries are written only for shapes passing afov, each
		// taking the next itemIndex.
		if (this.pageSheet.aest().afqm() > 0)
		{
			chunks.Add(DiagramRecordBuilder.CreateVertexListRecord(101, listIndex++, (short)(level + 1), this.pageSheet.aest().afqm()));
			itemIndex = 0;
			foreach (Shape shape in this.pageSheet.aest())
			{
				if (shape.afov())
				{
					chunks.Add(DiagramRecordBuilder.CreateShapeIdRecord(shape, itemIndex++, (short)(level + 2)));
				}
			}
		}

		// Shape references form a list of their own at level + 1, unlike user references, which
		// sit inside the user list at level + 2.
		if (shapeRefs.Count > 0)
		{
			chunks.Add(DiagramRecordBuilder.CreateIdListRecord(listIndex++, (short)(level + 1), shapeRefs));
		}

		return chunks;
	}
	/// <summary>
	/// Follows the order of an existing block sequence; null gives an empty list. Each index starts
	/// at -1 and is pre-incremented, so the first entry of a list gets 0.
	/// </summary>
	internal List<BinaryChunk2> BuildRecordsFrom(ShapeList4 blocks, int pageId, short level)
	{
		List<BinaryChunk2> chunks = new List<BinaryChunk2>();
		if (blocks != null)
		{
			int sectionIndex = -1;
			int userPos;
			int layerPos;
			int shapeIndex;
			int userIndex = -1;
			int layerIndex = -1;
			shapeIndex = -1;
			// Remembers the last list block seen, so a StringRefs block can tell whether it
			// belongs to the users or the shapes.
			VisioSectionType currentList = VisioSectionType.PageSheet;
			foreach (BlockSegment block in blocks)
			{
				if (block.GetChunkObject() == VisioSectionType.PageSheet)
				{
					chunks.Add(this.CreatePageSheetChunk(block.GetHeader().vbd(), pageId, level));
				}
				else if (block.GetChunkObject() == VisioSectionType.VersionFour)
				{
					currentList = VisioSectionType.VersionFour;
					sectionIndex = -1;
					// Starting a 104 list resets sectionIndex, so the PageProps, RulerGrid,
					// PageLayout and PrintProps blocks that follow number 0, 1, 2 in the order
					// they appear.
					chunks.Add(DiagramRecordBuilder.CreateVertexListRecord(104, block.GetHeader().vba(), (short)(level + 1), block.GetHeader().vbd()));
				}
				else if (block.GetChunkObject() == VisioSectionType.PageProps)
				{
					chunks.Add(DiagramRecordBuilder.BuildPageSheetRecord(this.pageSheet, this.pageSheet.PageProps, ++sectionIndex, (short)(level + 2)));
				}
				else if (block.GetChunkObject() == VisioSectionType.RulerGrid)
				{
					chunks.Add(DiagramRecordBuilder.BuildRulerGridSection(this.pageSheet.RulerGrid, ++sectionIndex, (short)(level + 2), this.parser));
				}
				else if (block.GetChunkObject() == VisioSectionType.PageLayout)
				{
					chunks.Add(DiagramRecordBuilder.BuildPageLayoutRecord(this.pageSheet.PageLayout, ++sectionIndex, (short)(level + 2), this.parser));
				}
				else if (block.GetChunkObject() == VisioSectionType.PrintProps)
				{
					chunks.Add(DiagramRecordBuilder.BuildPrintPropsRecord(this.pageSheet.PrintProps, ++sectionIndex, (short)(level + 2), this.parser));
				}
				else if (block.GetChunkObject() == VisioSectionType.UserList)
				{
					currentList = VisioSectionType.UserList;
					userIndex = -1;
					int[] userIds = new int[this.pageSheet.Users.Count];
					for (userPos = 0; userPos < this.pageSheet.Users.Count; userPos++)
					{
						userIds[userPos] = this.pageSheet.Users[userPos].ID;
					}

					chunks.Add(DiagramRecordBuilder.CreateIndexedListRecord(103, block.GetHeader().vba(), (short)(level + 1), userIds));
				}
				else if (block.GetChunkObject() == VisioSectionType.User)
				{
					// Users are taken by position, so after a UserList block the sequence must
					// hold no more User blocks than Users.Count.
					User user = this.pageSheet.Users[++userIndex];
					chunks.Add(DiagramRecordBuilder.BuildUserRecord(user, user.ID, (short)(level + 2)));
				}
				else if (block.GetChunkObject() == VisioSectionType.StringRefs)
				{
					// A StringRefs block seen while currentList is PageSheet, VersionFour or
					// Layers produces no record.
					if (currentList == VisioSectionType.UserList)
					{
						System.Collections.ArrayList userRefs = new System.Collections.ArrayList();
						foreach (User item in this.pageSheet.Users)
						{
							if (item.agcw != -1)
							{
								userRefs.Add(new RgbColor(item.ID, item.agcw, item.agcx));
							}
						}

						if (userRefs.Count > 0)
						{
							// User reference blocks are dropped when no user has a reference.
							chunks.Add(DiagramRecordBuilder.CreateIdListRecord(block.GetHeader().vba(), (short)(level + 2), userRefs));
						}
					}
					else if (currentList == VisioSectionType.Shapes)
					{
						System.Collections.ArrayList shapeRefs = new System.Collections.ArrayList();
						foreach (Shape item in this.pageSheet.aest())
						{
							if (item.afov() && item.afmu != -1)
							{
								shapeRefs.Add(new RgbColor((int)item.ID, item.afmu, item.afmv));
							}
						}

						if (shapeRefs.Count > 0)
						{
							chunks.Add(DiagramRecordBuilder.CreateIdListRecord(block.GetHeader().vba(), (short)(level + 1), shapeRefs));
						}
					}
				}
				else if (block.GetChunkObject() == VisioSectionType.Layers)
				{
					currentList = VisioSectionType.Layers;
					layerIndex = -1;
					int[] layerIds = new int[this.pageSheet.Layers.Count];
					for (layerPos = 0; layerPos < this.pageSheet.Layers.Count; layerPos++)
					{
						layerIds[layerPos] = this.pageSheet.Layers[layerPos].IX;
					}

					chunks.Add(DiagramRecordBuilder.CreateIndexedListRecord(111, block.GetHeader().vba(), (short)(level + 1), layerIds));
				}
				else if (block.GetChunkObject() == VisioSectionType.Layer)
				{
					Layer layer = this.pageSheet.Layers[++layerIndex];
					chunks.Add(DiagramRecordBuilder.CreateLayerRecord(layer, layer.IX, (short)(level + 2)));
				}
				else if (block.GetChunkObject() == VisioSectionType.Shapes)
				{
					currentList = VisioSectionType.Shapes;
					shapeIndex = -1;
					chunks.Add(DiagramRecordBuilder.CreateVertexListRecord(101, block.GetHeader().vba(), (short)(level + 1), this.pageSheet.aest().Count));
				}
				else if (block.GetChunkObject() == VisioSectionType.ShapeID)
				{
					// ShapeID blocks take shapes by position over every shape, not only those
					// passing afov, and use shapeIndex as the record index.
					Shape shape = this.pageSheet.aest()[++shapeIndex];
					chunks.Add(DiagramRecordBuilder.CreateShapeIdRecord(shape, shapeIndex, (short)(level + 2)));
				}
				else
				{
					// Unrecognised blocks are copied as they are, and sectionIndex jumps to their
					// header index so later rebuilt entries continue numbering after them.
					sectionIndex = block.GetHeader().vba();
					chunks.Add(BinaryChunk2.aclm(block));
				}
			}
		}

		return chunks;
	}
	/// <summary>
	/// Starts at 1 for the 104 list, which BuildRecords always writes, and adds one per non-empty
	/// user, layer, annotation or shape list; the caller adds the shape reference list.
	/// </summary>
	private int CountSections()
	{
		int count = 1;
		if (this.pageSheet.Users.Count > 0)
		{
			count++;
		}

		if (this.pageSheet.Layers.Count > 0)
		{
			count++;
		}

		if (this.pageSheet.Annotations.Count > 0)
		{
			count++;
		}

		if (this.pageSheet.aest().afqm() > 0)
		{
			count++;
		}

		return count;
	}
	/// <summary>
	/// One for the page properties entry, which is always written, plus one for each optional
	/// section whose check is false.
	/// </summary>
	private int CountPagePropsEntries()
	{
		int count = 0;
		count++;
		if (!this.pageSheet.RulerGrid.afer())
		{
			count++;
		}

		if (!this.pageSheet.PageLayout.aeqo())
		{
			count++;
		}

		if (!this.pageSheet.PrintProps.aewa())
		{
			count++;
		}

		return count;
	}
	/// <summary>
	/// Builds a BinaryRecord8 header, a 68-byte body, an 8-byte trailer carrying the section count,
	/// and four zero bytes, in that order.
	/// </summary>
	private BinaryChunk2 CreatePageSheetChunk(int sectionCount, int pageId, short level)
	{
		byte[] data;
		BinaryChunk2 chunk = new BinaryChunk2();
		int offset;
		short parentLevel;
		short flags;
		if (pageId == -1)
		{
			int zero = 0;
			flags = (short)zero;
			parentLevel = (short)zero;
		}
		else
		{
			parentLevel = level;
			flags = 84;
		}

		chunk.aclm(new BinaryRecord8(pageId, 68, 70, sectionCount, parentLevel, flags));
		data = new byte[68];
		data[0] = 68;
		// Fills 11 four-byte slots at offsets 10, 14, ..., 50 with -1, covering bytes 10 to 53;
		// slots not overwritten below keep -1.
		for (offset = 10; offset < 54; offset += 4)
		{
			System.Array.Copy(System.BitConverter.GetBytes(-1), 0, data, offset, 4);
		}

		int lineStyleId = 0;
		int fillStyleId = 0;
		int textStyleId = 0;
		if (this.pageSheet.LineStyle != null)
		{
			lineStyleId = this.pageSheet.LineStyle.ID;
		}

		// Style IDs overwrite the slots at 42 (line), 34 (fill) and 50 (text); a missing style
		// writes 0, not the -1 default.
		System.Array.Copy(System.BitConverter.GetBytes(lineStyleId), 0, data, 42, 4);
		if (this.pageSheet.FillStyle != null)
		{
			fillStyleId = this.pageSheet.FillStyle.ID;
		}

		System.Array.Copy(System.BitConverter.GetBytes(fillStyleId), 0, data, 34, 4);
		if (this.pageSheet.TextStyle != null)
		{
			textStyleId = this.pageSheet.TextStyle.ID;
		}

		System.Array.Copy(System.BitConverter.GetBytes(textStyleId), 0, data, 50, 4);
		chunk.aclm(data);
		byte[] trailer = new byte[8];
		// Only the first four trailer bytes are set; bytes 4 to 7 stay zero.
		System.Array.Copy(System.BitConverter.GetBytes(sectionCount), 0, trailer, 0, 4);
		chunk.aclq(trailer);
		chunk.aclp(new byte[4]);
		return chunk;
	}
}
