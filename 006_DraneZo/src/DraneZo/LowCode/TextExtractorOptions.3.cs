namespace DraneZo.LowCode
{
	/// <summary>
	/// Implements the extractor options of text format type.
	/// </summary>
	public sealed class TextExtractorOptions : PdfExtractorOptions
	{
		/// <summary>
		/// Fixed at construction. The parameterless constructor uses Raw, not Pure, which is the
		/// enum's zero value.
		/// </summary>
		private readonly TextExtractorOptions.TextFormattingMode _formattingMode;


		/// <summary>
		/// Initializes a new instance of the <see cref="TextExtractorOptions"/> class.
		/// </summary>
		/// <param name="formattingMode">The formatting mode.</param>
		public TextExtractorOptions(TextExtractorOptions.TextFormattingMode formattingMode) =>
			this._formattingMode = formattingMode;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextExtractorOptions"/> class.
		/// </summary>
		public TextExtractorOptions() : this(TextExtractorOptions.TextFormattingMode.Raw) { }

		/// <summary>
		/// The name is read from the resource strings and is not a literal here.
		/// </summary>
		public override string OperationName => ResourceStrings.GetString(936961562);

		/// <summary>
		/// Gets the formation mode of codes for extractor from text.
		/// </summary>
		public TextExtractorOptions.TextFormattingMode FormattingMode => this._formattingMode;

		/// <summary>
		/// Specifies formation mode of codes for extractor from text.
		/// </summary>
		public enum TextFormattingMode
		{
			/// <summary>
			/// Pure formatting mode.
			/// </summary>
			Pure,
			/// <summary>
			/// Raw formatting mode.
			/// </summary>
			Raw,

			/// <summary>
			/// Plain formatting mode.
			/// </summary>
			Plain
		}
	}
}
