/*
 * Orders comments by row, then by column, both ascending; for equal rows the column difference
 * gives the sign.
 */
using System.Collections.Generic;

namespace Aspose.Cells
{
	internal class CommentComparerToComment : IComparer<Comment>
	{
		public int Compare(Comment cmt1, Comment cmt2)
		{
			if (cmt1.Row < cmt2.Row)
			{
				return -1;
			}
			if (cmt1.Row > cmt2.Row)
			{
				return 1;
			}
			return cmt1.Column - cmt2.Column;
		}
	}
}
