using System;
using System.IO;

namespace DraneZo.Facades
{
	/// <summary>
	/// Represents printer pages info.
	/// </summary>
	public class PdfPrintPageInfo
	{
		/// <summary>
		/// Page number.
		/// </summary>
		public int PageNumber
		{
			get { return pageNumber; }
		}

		/// <summary>
		/// Инициализирует экземпляр класса со значениями <see cref="PdfPrintPageInfo.PageNumber" />.
		/// </summary>
		internal PdfPrintPageInfo(int pageNumber)
		{
			this.pageNumber = pageNumber;
		}

		private int pageNumber;
	}

	/// <summary>
	/// Performs types conversion to PDF type.
	/// </summary>
	public abstract class PdfProducer
	{
		/// <summary>
		/// Handles the conversion.
		/// </summary>
		/// <param name="inputStream">Input data.</param>
		/// <param name="outputStream">Output data.</param>
		internal abstract void Convert(Stream inputStream, Stream outputStream);
		

		/// <summary>
		/// Caches the options.
		/// </summary>
		protected ImportOptions options;

		#region Construcors

		/// <summary>
		/// Инициализирует экземпляр класса со значениями <see cref="PdfProducer.options" />.
		/// </summary>
		protected PdfProducer(ImportOptions options)
		{
			this.options = options;
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputStream">DataSource.</param>
		/// <param name="format">Import format.</param>
		/// <param name="outputStream">Output stream.</param>
		public static void Produce(Stream inputStream, ImportFormat format, Stream outputStream)
		{
			// Default options are built from the format, so a non-CGM format throws
			// ArgumentException before any input is read.
			Produce(inputStream, CreateImportOptions(format), outputStream);
		}

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputFileName">Path to input file.</param>
		/// <param name="format">Import format.</param>
		/// <param name="outputStream">Output stream.</param>
		public static void Produce(string inputFileName, ImportFormat format, Stream outputStream)
		{
			// Paths are normalized in the format overloads only. The ImportOptions overloads use
			// the path as given.
			inputFileName = SecureStringUtil.NormalizeFilePath(inputFileName);
			Produce(inputFileName, CreateImportOptions(format), outputStream);
		}

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputStream">DataSource.</param>
		/// <param name="format">Import format.</param>
		/// <param name="outputFileName">Output file name.</param>
		public static void Produce(Stream inputStream, ImportFormat format, string outputFileName)
		{
			outputFileName = SecureStringUtil.NormalizeFilePath(outputFileName);
			Produce(inputStream, CreateImportOptions(format), outputFileName);
		}

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputFileName">Path to input file.</param>
		/// <param name="format">Import format.</param>
		/// <param name="outputFileName">Output file name.</param>
		public static void Produce(string inputFileName, ImportFormat format, string outputFileName)
		{
			inputFileName = SecureStringUtil.NormalizeFilePath(inputFileName);
			outputFileName = SecureStringUtil.NormalizeFilePath(outputFileName);
			Produce(inputFileName, CreateImportOptions(format), outputFileName);
		}

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputFileName">Path to input file.</param>
		/// <param name="options">Import options.</param>
		/// <param name="outputStream">Output stream.</param>
		public static void Produce(string inputFileName, ImportOptions options, Stream outputStream)
		{
			ValidateFileName(inputFileName, "inputFileName");
			// The input file is closed by using even when conversion throws. The caller's output
			// stream is not disposed by this method.
			using (FileStream input = new FileStream(inputFileName, FileMode.Open, FileAccess.Read))
			{
				Produce(input, options, outputStream);
			}
		}

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputStream">DataSource.</param>
		/// <param name="options">Import options.</param>
		/// <param name="outputFileName">Output file name.</param>
		public static void Produce(Stream inputStream, ImportOptions options, string outputFileName)
		{
			validateStream(outputFileName, "outputFileName");
			// FileMode.Create truncates an existing file before conversion starts. A failed
			// conversion still leaves the file behind.
			using (FileStream output = new FileStream(outputFileName, FileMode.Create, FileAccess.ReadWrite))
			{
				Produce(inputStream, options, output);
			}
		}

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputFileName">Path to input file.</param>
		/// <param name="options">Import options.</param>
		/// <param name="outputFileName">Output file name.</param>
		public static void Produce(string inputFileName, ImportOptions options, string outputFileName)
		{
			ValidateFileName(inputFileName, "inputFileName");
			ValidateFileName(outputFileName, "outputFileName");

			using (FileStream input = new FileStream(inputFileName, FileMode.Open, FileAccess.Read))
			{
				// Input is opened first, so a missing input fails before the output file is
				// created or truncated.
				using (FileStream output = new FileStream(outputFileName, FileMode.Create, FileAccess.ReadWrite))
				{
					Produce(input, options, output);
				}
			}
		}

		/// <summary>
		/// Produces input data into specified format.
		/// </summary>
		/// <param name="inputStream">DataSource.</param>
		/// <param name="options">Import options.</param>
		/// <param name="outputStream">Output stream.</param>
		public static void Produce(Stream inputStream, ImportOptions options, Stream outputStream)
		{
			validateStream(inputStream, "outputFileName");
			validateStream(outputStream, "inputFileName");

			// options must not be null, because CreateProducer reads options.ImportFormat.
			PdfProducer producer = CreateProducer(options);
			producer.Convert(inputStream, outputStream);
		}

		#endregion

		#region Static Methods

		internal static PdfProducer CreateProducer(ImportOptions options)
		{
			PdfProducer result = null;
			// CGM is the only format with a producer; every other format throws.
			if (ImportFormat.Cgm == options.ImportFormat)
			{
				result = new CgmToPdfConverter(options);
			}
			else
			{
				throw new ArgumentException("Not supported file format");
			}

			return result;
		}

		internal static PdfProducer CreateProducer(ImportFormat importFormat)
		{
			ImportFormat _importFormat = importFormat;
			PdfProducer result = CreateProducer(CreateImportOptions(_importFormat));
			return result;
		}

		internal static ImportOptions CreateImportOptions(ImportFormat importFormat)
		{
			ImportOptions result = null;
			if (ImportFormat.Cgm == importFormat)
			{
				result = new CgmImportOptions();
			}
			else
			{
				throw new ArgumentException("Not supported file format");
			}

			return result;
		}


		/// <summary>
		/// Takes Object so it can check both streams and names, and it checks only for null.
		/// </summary>
		static void validateStream(Object stream, string name)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(name);
			}
		}

		static void ValidateFileName(string fileName, string name)
		{
			if (fileName == null)
			{
				throw new ArgumentException(name);
			}
			if (fileName == string.Empty)
			{
				throw new ArgumentException(name);
			}
		}
		#endregion
	}
}
