/*
 * Links comments to author records kept as children of a ChartBook. The author name comes from
 * either a Comment or a ThreadedComment, and any other object leaves it null. TryGetParentId looks
 * for that author among the existing children. AddCommentEntry takes a new id from a shared
 * counter, registers records under that id, and then appends an author child through
 * AddAuthorEntry.
 */
using System.Drawing;
using Aspose.Cells;

internal sealed class CommentThreadBuilder
{
	public CommentThreadBuilder()
	{
	}

	internal bool TryGetParentId(ChartBook book, object comment, out long id)
	{
		_ = (ChildRecordSet)book.aice[1].aich;
		string author = null;
		if (comment is Comment)
		{
			author = ((Comment)comment).Author;
		}
		else if (comment is ThreadedComment)
		{
			author = ((ThreadedComment)comment).Author.Name;
		}
		// Children are read in pairs from index 2 onward. An odd slot holds an author name and the
		// slot before it holds the id that is returned, so the first matching pair wins.
		for (int i = 3; i < book.aice.Count; i += 2)
		{
			if ((string)((CellValueNode)((ChildRecordSet)book.aice[i].aich).avvx[0]).amsn != author)
			{
				continue;
			}
			id = (long)((CellValueNode)((ChildRecordSet)book.aice[i - 1].aich).avvx[0]).amsn;
			return true;
		}
		id = 0L;
		return false;
	}

	internal long AddCommentEntry(ChartBook book, object comment)
	{
		string author = null;
		if (comment is Comment)
		{
			author = ((Comment)comment).Author;
		}
		else if (comment is ThreadedComment)
		{
			author = ((ThreadedComment)comment).Author.Name;
		}
		// The shared counter is incremented before its value is used, so the first id handed out
		// is one above its starting value.
		long id = NumbersWorkbookSaver.nextId += 1L;
		ChildRecordSet record = ChartFactory.mwt(id, 1);
		book.aice[1].aich.avvy.Add(record);
		ChartFactory.mwt(book, id, 212, StringTable.xjd(-301278418));
		this.AddAuthorEntry(book, author);
		return id;
	}

	internal void AddAuthorEntry(ChartBook book, string author)
	{
		ChildRecordSet record = new ChildRecordSet((PropertyBag2)FormulaRecordReader2.Catalog.bxui[StringTable.xjd(-301278438)], true);
		CellValueNode node = FormulaRecordReader2.NewRecord((FileTarget)record.avvv.biby[1], new ParseToken(1, (FormatCode)0), author);
		record.avvx.Add(node);
		node = FormulaRecordReader2.NewRecord((FileTarget)record.avvv.biby[4], new ParseToken(4, (FormatCode)0), false);
		record.avvx.Add(node);
		Color color = Color.FromArgb(255, 250, 238, 90);
		ChildRecordSet colorRecord = ChartFactory.mws(1, color, 2);
		record.avvy.Add(colorRecord);
		ChartBook child = new ChartBook(record);
		book.aicj(child);
	}
}
