/*
 * Plain holder for an item's text, format code, index and level, plus a size that starts as
 * SizeF.Empty.
 */
using System.Drawing;

internal sealed class ChildItem
{
	public string Text;

	public string FormatCode;

	public int Index;

	public int Level;

	public SizeF Size = SizeF.Empty;
}
