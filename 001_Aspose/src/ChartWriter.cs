/// <summary>
/// Builds a record set from first, second and value, adds it to the book as a part, then commits
/// the book.
/// </summary>
internal sealed class ChartWriter
{
	internal static void WriteEntry(ChartBook book, int first, int second, long value)
	{
		ChildRecordSet recordSet = ChartFactory.CreateRecordSet(StringTable.Get(-301278505), first, second, value);
		ChartBook.AddPart(book, StringTable.Get(-301278667), StringTable.Get(-301278667), recordSet, -1);
		ChartBook.Commit(book);
	}
}
