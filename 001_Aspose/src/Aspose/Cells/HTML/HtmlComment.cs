/*
 * Pairs a Comment with an id made from its indexes; sheet 2, comment 5 gives "Comment_2_5".
 */
namespace Aspose.Cells.HTML
{
	internal class HtmlComment
	{
		internal Comment _comment;
		
		internal string _Id;
		
		internal int _comIndex;

		internal HtmlComment(Comment comment, int sheetIndex, int comIndex)
		{
			this._comment = comment;
			this._Id = "Comment_" + sheetIndex.ToString() + "_" + comIndex.ToString();
			this._comIndex = comIndex;
		}
	}
}
