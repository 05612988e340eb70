using System.IO;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Options that controls generation of HTML from PDF. Example:
	/// 
	/// ResultContainer result = new PdfConverter(new PdfToHtmlOptions
	///	{
	///		Inputs = new List&lt;IDataSource&gt;(PdfFilePath),
	///		Outputs = new List&lt;IDataSource&gt;() { new FileDataSource(HtmlFilePath) }
	///	}).Process();
	/// </summary>
	public sealed class PdfToHtmlOptions : PdfConverterOptions
	{
		/// <summary>
		/// Output type of HTML.
		/// </summary>
		public enum SaveDataType
		{
			/// <summary>
			/// Outputs HTML content to file with external resources.
			/// </summary>
			FileWithExternalResources,
			/// <summary>
			/// Outputs HTML content and images to file.
			/// </summary>
			FileWithEmbeddedResources,
			/// <summary>
			/// Outputs HTML content and images to Stream.
			/// </summary>
			StreamWithEmbeddedResources
		}

		/// <summary>
		/// Static, so every instance shares this one stream. WriteToStaticMemory only appends to
		/// it, in the order the saver hands over page markup.
		/// </summary>
		internal static Stream collectedStream = new MemoryStream();

		private readonly HtmlSaveOptions saveOptions = new HtmlSaveOptions();
		private readonly SaveDataType _saveType;

		/// <summary>
		/// Constructor for a new instance of <see cref="PdfToHtmlOptions"/> class.
		/// </summary>
		public PdfToHtmlOptions()
		{
			// This constructor keeps the library defaults of HtmlSaveOptions, which is the
			// FileWithExternalResources mode.
			_saveType = SaveDataType.FileWithExternalResources;
		}

		/// <summary>
		/// Constructor for a new instance of <see cref="PdfToHtmlOptions"/> class.
		/// </summary>
		/// <param name="outputDataType">Define how output will be provided (as external resources, embedded in file or stream).</param>
		public PdfToHtmlOptions(SaveDataType outputDataType)
		{
			_saveType = outputDataType;

			// Only the two embedded modes change saveOptions. External-resources mode relies
			// entirely on HtmlSaveOptions defaults.
			switch (outputDataType)
			{
				case SaveDataType.FileWithExternalResources:
					// default settings for Saving of Html pages as external files fits here.
					break;

				case SaveDataType.FileWithEmbeddedResources:
					saveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
					saveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
					break;

				// All parts are embedded and fonts are saved as WOFF so one markup stream carries
				// each whole page. The custom strategy then sends that markup to collectedStream
				// instead of a file.
				case SaveDataType.StreamWithEmbeddedResources:
					saveOptions.RasterImagesSavingMode = HtmlSaveOptions.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
					saveOptions.FontSavingMode = HtmlSaveOptions.FontSavingModes.AlwaysSaveAsWOFF;
					saveOptions.PartsEmbeddingMode = HtmlSaveOptions.PartsEmbeddingModes.EmbedAllIntoHtml;
					saveOptions.HtmlMarkupGenerationMode = HtmlSaveOptions.HtmlMarkupGenerationModes.WriteAllHtml;
					saveOptions.CustomHtmlSavingStrategy = WriteToStaticMemory;
					break;
			}
		}

		/// <summary>
		/// Copies one page's markup to the end of collectedStream. The buffer is sized from the
		/// stream length at the time of the call.
		/// </summary>
		private static void WriteToStaticMemory(HtmlSaveOptions.HtmlPageMarkupSavingInfo arg)
		{
			var bytes = new byte[arg.ContentStream.Length];
			arg.ContentStream.Read(bytes, 0, bytes.Length);
			collectedStream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Returns the live instance, not a copy, so changes made by a caller affect later saves.
		/// </summary>
		internal HtmlSaveOptions GetHtmlSaveOptions()
		{
			return saveOptions;
		}

		/// <summary>
		/// Returns operation name. Name of th eoperation defines what should be done with input based on the options.
		/// </summary>
		public override string OperationName
		{ get { return "Pdf.ConvertPdfToHtml"; } }

		/// <summary>
		/// Defines in what form HTML files are being stored.
		/// </summary>
		public SaveDataType OutputDataType { get { return _saveType; } }
	}
}
