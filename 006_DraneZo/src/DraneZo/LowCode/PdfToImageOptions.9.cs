using System.Collections.Generic;
using DraneZo.Devices;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Options for conversion of pdf pages into images
	/// </summary>
	public abstract class PdfToImageOptions : IPluginOptions, IDataSourceCollection, IOutputHolder
	{
		/// <summary>
		/// List of supported image conversion modes.
		/// <br/><br/>
		/// None - only standart export to image;
		/// </summary>
		public enum ImageConversionMode
		{
			/// <summary>
			/// No additional modes will be anebled
			/// </summary>
			None
		}

		private readonly List<IDataSource> _inputs = new List<IDataSource>();
		/// <summary>
		/// Starts with one slot so AddOutput can always replace index 0. Null there means results
		/// go to memory streams.
		/// </summary>
		private readonly List<IDataSource> _outputs = new List<IDataSource>() { null };
		private readonly string operationName;

		/// <summary>
		/// 300 is a standart resolution
		/// </summary>
		protected const int defaultOutputImageResolution = 300;

		/// <summary>
		/// Standart image compression
		/// </summary>
		protected const int defaultOutputImageJpegQuality = 100;
		/// <summary>
		/// Page numbers are 1-based. They are checked against the document only when conversion
		/// runs.
		/// </summary>
		private List<int> _pageList;
		/// <summary>
		/// A value of zero or less makes PngOptions fall back to defaultOutputImageResolution.
		/// </summary>
		private int _outputResolution;

		/// <summary>
		/// Returns list of IDataSource-s, that represent input of PdfToImage convertion process.
		/// </summary>
		public List<IDataSource> Inputs
		{
			get { return _inputs; }
		}

		/// <summary>
		/// Adds new input based on provided IDataSource
		/// </summary>
		/// <param name="dataSource"></param>
		public void AddInput(IDataSource dataSource)
		{
			Inputs.Add(dataSource);
		}

		/// <summary>
		/// Adds new output based on provided IDataSource. Convertion output can have only 1 output at a time.
		/// They may be replaced, which will always keep only 1 output.
		/// </summary>
		/// <param name="saveDataSource"></param>
		public void AddOutput(IDataSource saveDataSource)
		{
			// Stream outputs are refused. GetOutputFolder later casts the slot to FileDataSource.
			if (saveDataSource is StreamDataSource)
				throw new System.ArgumentException("Output as stream is currently not supported.");

			// Replaces the entry rather than appending, so Outputs always holds exactly one entry.
			_outputs[0] = saveDataSource;
		}

		/// <summary>
		/// Returns operation name. Name of th eoperation defines what should be done with input based on the options.
		/// </summary>
		public virtual string OperationName
		{
			get { return operationName; }
		}

		/// <summary>
		/// Returns list of IDataSource-s, that represent output of PdfToImage convertion process.
		/// </summary>
		public List<IDataSource> Outputs { get { return _outputs; } }

		/// <summary>
		/// Returning true makes PdfToImage cast the page device to TiffDevice and write all pages
		/// into one result.
		/// </summary>
		internal virtual bool UsesMultiPageTiff()
		{
			return false;
		}

		internal FileDataSource GetOutputFolder()
		{
			return (FileDataSource)_outputs[0];
		}

		internal abstract PageDevice CreatePageDevice();

		/// <summary>
		/// The internal constructor keeps subclasses inside this assembly.
		/// </summary>
		internal PdfToImageOptions() { }

		/// <summary>
		/// Image conversion mode. Determines what side effects are possible after main functinoality is done.
		/// </summary>
		public ImageConversionMode ConversionMode { get { return ImageConversionMode.None; } }

		/// <summary>
		/// Page numbers to export. Null or empty list means all.
		/// </summary>
		public List<int> PageList
		{
			get { return _pageList; }
			set { _pageList = value; }
		}

		/// <summary>
		/// Resultion of pdf to image export
		/// </summary>
		public int OutputResolution
		{
			get { return _outputResolution; }
			set { _outputResolution = value; }
		}
	}
}
