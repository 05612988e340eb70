/*
 * Holds a text fragment with its rectangle, page, alignments and two flags, and WriteToPage lays
 * the fragment out as one paragraph on that page through a TextBuilder.
 */
using DraneZo;
using DraneZo.Text;

internal sealed class ParagraphAppender
{
	private TextFragment fragment;

	private global::DraneZo.Rectangle rectangle;

	private bool firstOption;

	private HorizontalAlignment horizontalAlignment;

	private VerticalAlignment verticalAlignment;

	private bool secondOption;

	private global::DraneZo.Page page;

	public ParagraphAppender(TextFragment fragment, global::DraneZo.Rectangle rectangle, global::DraneZo.Page page, bool firstOption, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, bool secondOption)
	{
		this.fragment = fragment;
		this.rectangle = rectangle;
		this.page = page;
		this.firstOption = firstOption;
		this.horizontalAlignment = horizontalAlignment;
		this.verticalAlignment = verticalAlignment;
		this.secondOption = secondOption;
	}

	public void WriteToPage()
	{
		TextBuilder textBuilder = new TextBuilder(page);
		// The prepared text is written back into the fragment before CreateParagraph reads it, so
		// the caller's fragment changes, and a second call prepares already prepared text.
		fragment.Text = BaseParagraphFactory.PrepareText(fragment.Text, page);
		textBuilder.AppendParagraph(BaseParagraphFactory.CreateParagraph(fragment, rectangle, page, firstOption, horizontalAlignment, verticalAlignment, secondOption));
	}
}
