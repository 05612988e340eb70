namespace DraneZo
{
	/// <summary>
	/// Represents a cell in a table
	/// </summary>
    internal interface ITableCell
    {
		/// <summary>
		/// Adds a paragraph as a new line in a cell
		/// </summary>
		/// <param name="text">Text of a new paragraph to add</param>
        void AddTextAsNewParagraph(string text);
    }
}
