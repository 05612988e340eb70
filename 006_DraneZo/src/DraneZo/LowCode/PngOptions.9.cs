using DraneZo.Devices;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Options for pdf to png image conversion
	/// </summary>
	public sealed class PngOptions : PdfToImageOptions
	{
		/// <summary>
		/// Returns operation name. Name of th eoperation defines what should be done with input based on the options.
		/// </summary>
		public override string OperationName { get { return "Pdf.ConvertPdfToPng"; } }

		internal override PageDevice CreatePageDevice()
		{
			// A resolution of zero or less falls back to 300. For example, 0 gives 300 and 150
			// stays 150.
			return new PngDevice(new Resolution(OutputResolution > 0 ? OutputResolution : defaultOutputImageResolution));
		}
	}
}
