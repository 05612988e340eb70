namespace DraneZo.Plugins
{
	/// <summary>Defines particular PDF to DOC conversion operation.</summary>
	public sealed class PdfToDocOptions : PdfConverterOptions
	{
		private DocSaveOptions saveOptions;

		private SaveFormat saveFormat;

		private ConversionMode conversionMode;

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.Plugins.PdfToDocOptions" /> class with default settings.</summary>
		public PdfToDocOptions()
		{
			saveOptions = new DocSaveOptions();
			saveFormat = SaveFormat.Doc;
			conversionMode = ConversionMode.TextBox;
		}

		/// <summary>Initializes a new instance of the <see cref="T:DraneZo.Plugins.PdfToDocOptions" /> class with specified settings.</summary>
		/// <param name="format">The format of DOC output</param>
		/// <param name="mode">The selector of conversion mode</param>
		public PdfToDocOptions(SaveFormat format, ConversionMode mode)
		{
			// Routed through the setters so the chosen format and mode are also applied to
			// saveOptions.
			saveOptions = new DocSaveOptions();
			SetSaveFormat(format);
			SetConversionMode(mode);
		}

		/// <summary>
		/// Returns the live instance, so later changes through SaveFormat or ConversionMode show up
		/// in it.
		/// </summary>
		internal DocSaveOptions GetDocSaveOptions()
		{
			return saveOptions;
		}

		/// <summary>Gets or sets the format of DOC file to save the output in.</summary>
		/// <value>The DOC format.</value>
		public SaveFormat SaveFormat
		{
			get
			{
				return saveFormat;
			}
			set
			{
				SetSaveFormat(value);
			}
		}

		/// <summary>Gets or sets the mode of conversion.</summary>
		/// <value>The conversion mode.</value>
		public ConversionMode ConversionMode
		{
			get
			{
				return conversionMode;
			}
			set
			{
				SetConversionMode(value);
			}
		}

		/// <summary>Gets the name of the operation.</summary>
		/// <value>The name of the operation.</value>
		public override string OperationName => StringDecoder.cnxq(-1297545431);

		/// <summary>
		/// Stores the value first, then mirrors it into saveOptions. A value other than Doc or DocX
		/// is kept in the field but leaves saveOptions.Format unchanged.
		/// </summary>
		private void SetSaveFormat(SaveFormat saveFormat)
		{
			this.saveFormat = saveFormat;
			switch (saveFormat)
			{
				case SaveFormat.Doc:
					saveOptions.Format = DocSaveOptions.DocFormat.Doc;
					break;
				case SaveFormat.DocX:
					saveOptions.Format = DocSaveOptions.DocFormat.DocX;
					break;
			}
		}

		/// <summary>
		/// Same pattern as SetSaveFormat: a mode without a case changes only the field, not
		/// saveOptions.Mode.
		/// </summary>
		private void SetConversionMode(ConversionMode conversionMode)
		{
			this.conversionMode = conversionMode;
			switch (conversionMode)
			{
				case ConversionMode.TextBox:
					saveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
					break;
				case ConversionMode.Flow:
					saveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
					break;
				case ConversionMode.EnhancedFlow:
					saveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
					break;
			}
		}
	}
}
