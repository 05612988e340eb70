namespace Aspose.Cells.Drawing.Texts
{
	/// <summary>
	/// Represents text line break in the TextParagraph node.
	/// </summary>
	internal class TextLineBreak : FontSetting
	{
		/// <summary>
		/// Add a new TextLineBreak to a RichText
		/// </summary>
		/// <param name="startIndex">The start character position in a field of characters in a paragraph.</param>
		/// <param name="length">The character length of a field of characters in a paragraph.</param>
		/// <param name="sheets">The collection of worksheets</param>
		internal TextLineBreak(int startIndex, int length, WorksheetCollection sheets, FontSettingCollection txo)
			: base(startIndex, length, sheets, txo)
		{
		}
	}
}
