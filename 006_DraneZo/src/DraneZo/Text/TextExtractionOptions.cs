/*
 * Holds extraction settings: a formatting mode given at construction and changeable later, and a
 * scale factor that starts at 1.0.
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
				// A negative value such as -2.0 falls back to 1.0, while 0.0 and positive values
				// are stored unchanged.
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
