/// <summary>
/// Accept overloads for five node kinds: paragraph, table row, image, hyperlink and note.
/// </summary>
internal interface IVisitorAccept
{
	void Accept(ParagraphNode node);
	void Accept(TableRowNode node);
	void Accept(ImageNode node);
	void Accept(HyperlinkNode node);
	void Accept(NoteNode node);
}
