/*
 * Turns an input in a non-PDF format into PDF output through the static Produce overloads. The
 * overloads that take a format build options from it, and the ones that take file names open
 * FileStreams that their using declarations dispose on return. Every path ends in the
 * stream-and-options overload, which null-checks both streams and passes them to the producer
 * chosen by CreateProducer. Both factories support only the Cgm format and throw ArgumentException
 * for any other.
 */
using System;
using System.IO;
namespace DraneZo.Facades
{
	public abstract class PdfProducer
	{
		protected ImportOptions options;

		/// <summary>
		/// Each concrete producer performs the conversion from the input stream into the output
		/// stream here.
		/// </summary>
		internal abstract void Produce_(System.IO.Stream inputStream, System.IO.Stream outputStream);

		protected PdfProducer(ImportOptions options)
		{
			this.options = options;
		}

		public static void Produce(System.IO.Stream inputStream,
        ImportFormat format, System.IO.Stream outputStream)
		{
			Produce(inputStream, CreateOptions(format), outputStream);
		}

		public static void Produce(string inputFileName, ImportFormat format,
        System.IO.Stream outputStream)
		{
			// The path returned by ValidatePath replaces the caller's value before it is used.
			inputFileName = SecureStrings.ValidatePath(inputFileName);
			Produce(inputFileName, CreateOptions(format), outputStream);
		}

		public static void Produce(System.IO.Stream inputStream,
        ImportFormat format, string outputFileName)
		{
			outputFileName = SecureStrings.ValidatePath(outputFileName);
			Produce(inputStream, CreateOptions(format), outputFileName);
		}

		public static void Produce(string inputFileName, ImportFormat format,
        string outputFileName)
		{
			inputFileName = SecureStrings.ValidatePath(inputFileName);
			outputFileName = SecureStrings.ValidatePath(outputFileName);
			Produce(inputFileName, CreateOptions(format), outputFileName);
		}

		public static void Produce(string inputFileName, ImportOptions options,
        System.IO.Stream outputStream)
		{
			CheckNotEmpty(inputFileName, MessageLookup.GetString(1581037420));
			using FileStream inputStream = new FileStream(inputFileName,
            FileMode.Open, FileAccess.Read);
			Produce(inputStream, options, outputStream);
		}

		public static void Produce(System.IO.Stream inputStream,
        ImportOptions options, string outputFileName)
		{
			CheckNotNull(outputFileName, MessageLookup.GetString(1580723962));
			using FileStream outputStream = new FileStream(outputFileName,
            FileMode.Create, FileAccess.ReadWrite);
			Produce(inputStream, options, outputStream);
		}

		public static void Produce(string inputFileName, ImportOptions options,
        string outputFileName)
		{
			CheckNotEmpty(inputFileName, MessageLookup.GetString(1581037420));
			CheckNotEmpty(outputFileName, MessageLookup.GetString(1580723962));
			using FileStream inputStream = new FileStream(inputFileName,
            FileMode.Open, FileAccess.Read);
			using FileStream outputStream = new FileStream(outputFileName,
            FileMode.Create, FileAccess.ReadWrite);
			Produce(inputStream, options, outputStream);
		}

		public static void Produce(System.IO.Stream inputStream,
        ImportOptions options, System.IO.Stream outputStream)
		{
			CheckNotNull(inputStream, MessageLookup.GetString(1581037432));
			CheckNotNull(outputStream, MessageLookup.GetString(1580260335));
			CreateProducer(options).Produce_(inputStream, outputStream);
		}

		/// <summary>
		/// Picks the producer from the options' ImportFormat. Cgm gets a CgmToPdfConverter and
		/// anything else throws ArgumentException.
		/// </summary>
		internal static PdfProducer CreateProducer(ImportOptions importOptions)
		{
			PdfProducer result = null;
			if (ImportFormat.Cgm == importOptions.ImportFormat)
			{
				result = new CgmToPdfConverter(importOptions);
				return result;
			}
			throw new ArgumentException(MessageLookup.GetString(1581037322));
		}

		internal static PdfProducer CreateProducer(ImportFormat format)
		{
			return CreateProducer(CreateOptions(format));
		}

		/// <summary>
		/// Creates CgmImportOptions for Cgm and throws the same ArgumentException as CreateProducer
		/// for any other format.
		/// </summary>
		internal static ImportOptions CreateOptions(ImportFormat format)
		{
			ImportOptions result = null;
			if (ImportFormat.Cgm == format)
			{
				result = new CgmImportOptions();
				return result;
			}
			throw new ArgumentException(MessageLookup.GetString(1581037322));
		}

		private static void CheckNotNull(object value, string message)
		{
			if (value == null)
			{
				throw new ArgumentNullException(message);
			}
		}

		private static void CheckNotEmpty(string value, string message)
		{
			// Null and the empty string both raise ArgumentException rather than
			// ArgumentNullException, and whitespace-only names pass.
			if (value == null || value == string.Empty)
			{
				throw new ArgumentException(message);
			}
		}
	}
}
