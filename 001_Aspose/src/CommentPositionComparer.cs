/*
 * Orders comments by row, then by column within the same row.
 */
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class CommentPositionComparer : IComparer<Comment>
{
	public int Compare(Comment x, Comment y)
	{
		if (x.Row < y.Row)
		{
			return -1;
		}
		if (x.Row > y.Row)
		{
			return 1;
		}
		return x.Column - y.Column;
	}
}
