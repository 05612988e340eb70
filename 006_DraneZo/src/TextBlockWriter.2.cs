/*
 * Adds one text fragment to a page as a paragraph. The constructor stores the layout settings.
 * AppendToPage replaces the fragment's text with its prepared form, then builds a paragraph from
 * the fragment and those settings and appends it through a TextBuilder for the page.
 */
using DraneZo;
using DraneZo.Text;

internal sealed class TextBlockWriter
{
	private TextFragment textFragment;

	private Rectangle textRect;

	private bool leftToRight;

	private HorizontalAlignment horizontalAlignment;

	private VerticalAlignment verticalAlignment;

	private bool newLine;

	private Page page;

	public TextBlockWriter(TextFragment textfragment, Rectangle textrect, Page page, bool lefttoright, HorizontalAlignment horizontalalignment, VerticalAlignment verticalalignment, bool newline)
	{
		textFragment = textfragment;
		textRect = textrect;
		this.page = page;
		leftToRight = lefttoright;
		horizontalAlignment = horizontalalignment;
		verticalAlignment = verticalalignment;
		newLine = newline;
	}

	public void AppendToPage()
	{
		TextBuilder builder = new TextBuilder(page);
		// This changes the caller's fragment, and it must come before CreateParagraph so the
		// paragraph receives the prepared text.
		textFragment.Text = ParagraphFactory.PrepareText(textFragment.Text, page);
		builder.AppendParagraph(ParagraphFactory.CreateParagraph(textFragment, textRect, page, leftToRight, horizontalAlignment, verticalAlignment, newLine));
	}
}
