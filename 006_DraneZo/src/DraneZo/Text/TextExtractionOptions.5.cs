/*
 * Carries text extraction settings: a formatting mode set in the constructor and a scale factor
 * starting at 1.0.
 */
namespace DraneZo.Text
{
	public sealed class TextExtractionOptions : TextOptions
	{
		public enum TextFormattingMode
		{
			Pure,
			Raw,
			Flatten,
			MemorySaving
		}

		private TextFormattingMode formattingMode;

		private double scaleFactor;

		public TextFormattingMode FormattingMode
		{
			get
			{
				return formattingMode;
			}
			set
			{
				formattingMode = value;
			}
		}

		public double ScaleFactor
		{
			get
			{
				return scaleFactor;
			}
			set
			{
				// A negative value is replaced by 1.0; zero and positive values are kept.
				scaleFactor = ((value < 0.0) ? 1.0 : value);
			}
		}

		public TextExtractionOptions(TextFormattingMode formattingMode)
		{
			this.formattingMode = formattingMode;
			scaleFactor = 1.0;
		}
	}
}
