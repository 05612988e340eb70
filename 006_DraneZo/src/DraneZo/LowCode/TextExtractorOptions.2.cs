/*
 * Options for text extraction, holding a formatting mode that defaults to Raw when no mode is
 * given. OperationName always returns TextExtractor.
 */
namespace DraneZo.LowCode
{
	public sealed class TextExtractorOptions : PdfExtractorOptions
	{
		private TextExtractorOptions.TextFormattingMode formattingMode;

		public TextExtractorOptions.TextFormattingMode FormattingMode
		{
			get
			{
				return this.formattingMode;
			}
		}

		public override string OperationName
		{
			get
			{
				return "TextExtractor";
			}
		}

		public TextExtractorOptions()
		{
			this.formattingMode = TextExtractorOptions.TextFormattingMode.Raw;
		}

		public TextExtractorOptions(TextExtractorOptions.TextFormattingMode formattingMode)
		{
			// Any of the three modes may be passed; no other check is made.
			this.formattingMode = formattingMode;
		}

		public enum TextFormattingMode
		{
			Pure,
			Raw,
			Plain
		}
	}
}
