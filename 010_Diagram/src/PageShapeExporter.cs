/*
 * Turns one Page into binary chunks and writes them through RecordWriter2: a page record, the page
 * sheet's records, then chunks for each exported shape. Shapes from all nesting levels are
 * flattened into one list and sorted with ShapeIdComparer before their IDs are used.
 */
using System.Collections;
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class PageShapeExporter
{
	private Page page;
	private FormulaParser parser;
	private RecordWriter2 writer;
	internal RecordNode pageState;
	internal List<BinaryRecord> shapeRecords = new List<BinaryRecord>();

	public PageShapeExporter(Page page, RecordWriter2 writer, FormulaParser parser)
	{
		this.page = page;
		this.writer = writer;
		this.parser = parser;
	}

	internal void WritePage()
	{
		List<BinaryChunk2> chunks = BuildRecords();
		foreach (BinaryChunk2 chunk in chunks)
		{
			writer.yun(chunk.acls(), 0, chunk.aclr());
		}
		writer.yup();
	}

	internal List<BinaryChunk2> BuildRecords()
	{
		List<BinaryChunk2> list = new List<BinaryChunk2>();
		ArrayList shapes = CollectShapes(page.Shapes);
		shapes.Sort(new ShapeIdComparer());
		int nextId = 1;
		if (shapes.Count > 0)
		{
			// The next ID is one past the ID of the last shape after sorting, so a last ID of 12
			// gives 13; an empty page keeps 1.
			nextId = (int)((Shape)shapes[shapes.Count - 1]).ID + 1;
		}
		list.Add(DiagramRecordBuilder.CreatePageRecord(page, nextId));
		PageSheetWriter4 sheetWriter = new PageSheetWriter4(page.PageSheet, null, parser);
		list.AddRange(sheetWriter.BuildRecords(0, 1));
		AppendShapeChunks(list, shapes, 1);
		return list;
	}

	private ArrayList CollectShapes(ShapeCollection shapes)
	{
		ArrayList result = new ArrayList();
		foreach (Shape shape in shapes)
		{
			// A shape failing afov() is dropped along with all its nested shapes, since recursion
			// happens only inside this branch.
			if (shape.afov())
			{
				result.Add(shape);
				if (shape.Shapes != null && shape.Shapes.Count > 0)
				{
					result.AddRange(CollectShapes(shape.Shapes));
				}
			}
		}
		return result;
	}

	private int AppendShapeChunks(List<BinaryChunk2> chunks, ArrayList shapes, int level)
	{
		foreach (Shape shape in shapes)
		{
			// Every branch builds chunks the same way, with the shape's own ID and 1.
			if (shape.Type == TypeValue.Group)
			{
				ShapeChunkWriter shapeWriter = new ShapeChunkWriter(shape, null, parser);
				chunks.AddRange(shapeWriter.BuildChunks((int)shape.ID, 1));
			}
			else if (shape.Type == TypeValue.Shape)
			{
				ShapeChunkWriter shapeWriter = new ShapeChunkWriter(shape, null, parser);
				chunks.AddRange(shapeWriter.BuildChunks((int)shape.ID, 1));
			}
			else
			{
				ShapeChunkWriter shapeWriter = new ShapeChunkWriter(shape, null, parser);
				chunks.AddRange(shapeWriter.BuildChunks((int)shape.ID, 1));
			}
		}
		return level;
	}
}
