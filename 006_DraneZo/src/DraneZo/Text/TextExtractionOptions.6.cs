using System.Linq;

namespace DraneZo.Text
{
	/// <summary> 
	/// Represents text extraction options relates to <see cref="TextAbsorber" />.Visit method.      
	/// </summary> 
	public sealed class TextExtractionOptions : TextOptions
	{
		/// <summary>        
		/// Represents the formatting mode of text relating to location in physical page        
		/// </summary>        
		public enum TextFormattingMode
		{
			/// <summary> 
			/// Specifies the pure extraction mode where glyphs includes in extraction process even 
			/// if they are not visible on page.             
			/// </summary>
			Pure,

			/// <summary> 
			/// Specifies the raw mode where all glyphs wit both default and non-default transformation order, are
			/// included in extraction process. Numbers of lines is the same as in physical page.             
			/// </summary> 
			Raw,

			/// <summary> 
			/// Specifies the mode where all glyphs with both default and non-default transformation order, are included
			/// in extraction process. Numbers of lines difference from physical pages. Text raw in memory as in stream.             
			/// </summary>
			Flatten,

			/// <summary>
			/// Specifies the memory saving extraction mode.
			/// </summary>
			MemorySaving,
		}

		private TextFormattingMode formattingMode;
		private double scaleFactor;


		/// <summary>
		/// Initializes a new instance with the given formatting mode and a scale factor of 1.
		/// </summary>
		public TextExtractionOptions(TextFormattingMode formattingMode)
		{
			this.formattingMode = formattingMode;
			// A new instance starts at scale 1, the same value the ScaleFactor setter falls back
			// to.
			this.scaleFactor = 1;
		}


		/// <summary>
		/// Represents formatting mode of text relating to location in physical page
		/// </summary>
		public TextFormattingMode FormattingMode
		{
			get { return formattingMode; }
			set { this.formattingMode = value; }
		}

		/// <summary> 
		/// Specifies scaling factor of extracted text. Default value: 1. 
		/// </summary> 
		public double ScaleFactor
		{
			get { return scaleFactor; }
			// Negative input is replaced by 1, so -2 stores 1; zero and positive values are kept,
			// so 0.5 stays 0.5. NaN fails the comparison and is stored unchanged.
			set { this.scaleFactor = value < 0 ? 1 : value; }
		}
	}

}
