/*
 * Builds a 36-byte record of kind 635 that links a shape id to the single cell of a comment and,
 * when one is set, to the comment's GUID.
 */
using System;
using Aspose.Cells;

internal sealed class CommentShapeKey : RecordBase
{
	internal CommentShapeKey(int shapeId, Comment comment)
	{
		syh = 635;
		syg = new byte[36];
		CellArea area = default(CellArea);
		area.StartColumn = comment.Column;
		area.EndColumn = comment.Column;
		area.StartRow = comment.Row;
		area.EndRow = comment.Row;
		// The shape id occupies bytes 0 to 3, the one-cell area starts at byte 4, and the GUID
		// occupies bytes 20 to 35.
		Array.Copy(BitConverter.GetBytes(shapeId), 0, syg, 0, 4);
		BinaryRecordCodec.WriteCellArea(area, syg, 4);
		if (comment.ccwl != null)
		{
			Guid id = new Guid(comment.ccwl.Substring(1, comment.ccwl.Length - 2));
			Array.Copy(id.ToByteArray(), 0, syg, 20, 16);
		}
	}
}
