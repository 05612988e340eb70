using System.IO;
using System.Text;
using DraneZo.Text;

// It Is An Extract Text Rendering Device

namespace DraneZo.Devices
{
	/// <summary>
	/// Provides Ability To Extract Text From PDF to text file.
	/// </summary>
	public sealed class TextDevice : PageDevice
	{
		// Fields
		private TextExtractionOptions extractionOptions;
		private Encoding encoding;

		// Methods
		/// <summary>
		/// Initializes A New Instance Of The TextDevice Class.
		/// </summary>
		/// <param name="extractionOptions"><see cref="TextExtractionOptions">Instructions for text extraction</see></param>
		public TextDevice(TextExtractionOptions extractionOptions)
		{
			// Encoding.Unicode is UTF-16 little-endian.
			Initialize(extractionOptions, Encoding.Unicode);
		}

		/// <summary>
		/// Initializes A New Instance Of The TextDevice Class.
		/// </summary>
		public TextDevice() : this(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode)
		{
		}

		/// <summary>
		/// Initializes A New Instance Of The TextDevice Class.
		/// </summary>
		/// <param name="encoding">Output encoding</param>
		public TextDevice(Encoding encoding) : this(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding)
		{
		}

		/// <summary>
		/// Initializes A New Instance Of The TextDevice Class.
		/// </summary>
		/// <param name="encoding">Output encoding</param>
		public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
		{
			Initialize(extractionOptions, encoding);
		}

		private void Initialize(TextExtractionOptions extractionOptions, Encoding encoding)
		{
			this.extractionOptions = extractionOptions;
			this.encoding = encoding;
		}

		// Properties
		public TextExtractionOptions ExtractionOptions
		{
			get { return extractionOptions; }
			set { extractionOptions = value; }
		}

		/// <summary>
		/// Output Encoding.
		/// </summary>
		public Encoding Encoding
		{
			get { return encoding; }
			set { encoding = value; }
		}

		/// <summary>
		/// Processes The Specified Page Renders It To The Specified Output Stream.
		/// </summary>
		/// <param name="page" Page Is The Object For Rendering.></param>
		/// <param name="output" >Is The Stream To Which Page Will Be Rendered.</param>
		public override void Process(Page page, Stream output)
		{
			if (page == null)
			{
				throw new System.NullReferenceException(ResourceStrings.GetString(937259278));
			}
			// A new absorber is made per call, so text from earlier pages is not carried over.
			TextAbsorber absorber = new TextAbsorber(extractionOptions);
			absorber.Visit(page);
			// GetBytes emits no byte order mark, so with the UTF-16 default a reader must be told
			// the encoding.
			byte[] buffer = encoding.GetBytes(absorber.Text);
			// The page text goes out in one Write. The stream is neither flushed nor closed here,
			// and consecutive pages are appended with no separator.
			output.Write(buffer, 0, buffer.Length);
		}
	}
}
