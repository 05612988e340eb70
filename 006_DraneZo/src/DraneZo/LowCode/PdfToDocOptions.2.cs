/*
 * Holds Word conversion settings for the Office converter and mirrors them into the DocSaveOptions
 * object that GetDocSaveOptions hands out. The SaveFormat and ConversionMode setters store the
 * public value and translate it into the matching DocSaveOptions setting.
 */
using System.Diagnostics.CodeAnalysis;

namespace DraneZo.LowCode
{
	public sealed class PdfToDocOptions : PdfConverterOptions
	{
		private DocSaveOptions _saveOptions;

		private SaveFormat _saveFormat;

		private ConversionMode _conversionMode;

		public PdfToDocOptions()
		{
			_saveOptions = new DocSaveOptions();
			_saveFormat = SaveFormat.Doc;
			_conversionMode = ConversionMode.TextBox;
		}

		/// <summary>
		/// Goes through the property setters, so the chosen format and mode are also written into
		/// _saveOptions.
		/// </summary>
		public PdfToDocOptions(SaveFormat format, ConversionMode mode)
		{
			_saveOptions = new DocSaveOptions();
			SaveFormat = format;
			ConversionMode = mode;
		}

		[SuppressMessage("Usage", "PIA_PROBLEMATIC_INSTRUCTIONS:Remove call to 'Virtual/Overridable Method Call'",
			Justification = "Not relevant here")]
		public override string OperationName
		{
			get { return "OfficeConverter"; }
		}

		internal DocSaveOptions GetDocSaveOptions()
		{
			return _saveOptions;
		}

		public SaveFormat SaveFormat
		{
			get
			{
				return this._saveFormat;
			}
			set
			{
				this.UsedSaveFormat(value);
			}
		}

		public ConversionMode ConversionMode
		{
			get
			{
				return this._conversionMode;
			}
			set
			{
				this.UsedConversionMode(value);
			}
		}
		/// <summary>
		/// A value other than Doc or DocX is stored but leaves _saveOptions.Format unchanged.
		/// </summary>
		private void UsedSaveFormat(SaveFormat value)
		{
			this._saveFormat = value;
			switch (value)
			{
				case SaveFormat.Doc:
					this._saveOptions.Format = DocSaveOptions.DocFormat.Doc;
					break;
				case SaveFormat.DocX:
					this._saveOptions.Format = DocSaveOptions.DocFormat.DocX;
					break;
			}
		}
		/// <summary>
		/// Values other than Flow, EnhancedFlow and TextBox are stored but leave _saveOptions.Mode
		/// unchanged.
		/// </summary>
		private void UsedConversionMode(ConversionMode value)
		{
			this._conversionMode = value;
			switch (value)
			{
				case ConversionMode.Flow:
					this._saveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
					break;
				case ConversionMode.EnhancedFlow:
					this._saveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
					break;
				case ConversionMode.TextBox:
					this._saveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
					break;
				default:
					return;
			}
		}
	}
}
