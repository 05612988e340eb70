/*
 * Holds one list item's nesting level and its text.
 */
namespace Aspose.Cells.Markdown;

internal class ListData
{
	internal int IndentLevel;

	internal string Content;

	public ListData(int indentLevel, string content)
	{
		IndentLevel = indentLevel;
		Content = content;
	}
}
