using System.Collections.Generic;
using DraneZo;
using DraneZo.Text;

/// <summary>
/// Extracts the text eagerly in the constructor, so later changes to the operator list do not
/// affect GetKind.
/// </summary>
internal sealed class TextPageExtractor : BoundedItemsBase
{
	private string contents;

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="operatorSelectors"></param>
	/// <param name="documentMediaBox"></param>
	public TextPageExtractor(List<TextElement2> operatorSelectors, Rectangle documentMediaBox) : base(operatorSelectors, documentMediaBox)
	{
		TextCollector2 op = new TextCollector2();
		op.fxit(operatorSelectors);
		// The two constructors differ only in whether options are passed to TextExtractor.
		TextExtractor absorber = new TextExtractor(op.fxis(), documentMediaBox);
		this.contents = absorber.fxvq();
	}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="operatorSelectors"></param>
	/// <param name="documentMediaBox"></param>
	/// <param name="options"></param>
	public TextPageExtractor(List<TextElement2> operatorSelectors, Rectangle documentMediaBox, TextExtractionOptions options) : base(operatorSelectors, documentMediaBox)
	{
		TextCollector2 op = new TextCollector2();
		op.fxit(operatorSelectors);
		TextExtractor absorber = new TextExtractor(op.fxis(), documentMediaBox, options);
		this.contents = absorber.fxvq();
	}


	/// <summary>
	/// Gets the extracted text.
	/// </summary>
	public override string GetKind()
	{
		TextPageExtractor t = this;
		return t.contents;
	}

	public override TextElement2[] ParseOperands(ref int replacementCount, string newText, bool regSearch, out TextBuffer findReport, out int replaceReportCount, out LayoutSlot[] replaceReport)
	{
		// Performs no search or replace. It reports empty find text, zero replacements and a null
		// report, leaves replacementCount unchanged, and returns an empty array.
		findReport = new TextBuffer();
		findReport.btiu(string.Empty);
		replaceReportCount = 0;
		replaceReport = null;

		return new TextElement2[0];
	}
}
