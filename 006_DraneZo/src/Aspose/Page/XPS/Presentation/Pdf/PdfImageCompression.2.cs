namespace Aspose.Page.XPS.Presentation.Pdf
{
	/// <summary>
	/// Specifies potential images compression.
	/// </summary>
	internal enum PdfImageCompression
	{
		/// <summary>
		/// Specifies automatic compression mode:
		/// <br />- for images with palette size less then or equal 256 colors uses flate compression strategy.
		/// <br />- for other images use JPEG compression.
		/// </summary>
		Auto,

		/// <summary>
		/// No images compression
		/// </summary>
		None,

		/// <summary>
		/// RLE images compression.
		/// </summary>
		Rle,

		/// <summary>
		/// Flate images compression using ZLib.
		/// </summary>
		Flate,

		/// <summary>
		/// LZW images compression with a baseline predictor.
		/// </summary>
		LzwBaselinePredictor,

		/// <summary>
		/// LZW images compression with an optimized predictor.
		/// </summary>
		LzwOptimizedPredictor,

		/// <summary>
		/// JPEG images compression.
		/// </summary>
		Jpeg
	}
}
