/*
 * Extracts a page's text with a TextAbsorber and writes it to a stream in a chosen encoding. The
 * constructors default to Pure formatting mode and Encoding.Unicode, and both settings can be
 * replaced through properties before Process runs.
 */
using System;
using System.IO;
using System.Text;
using DraneZo.Text;

namespace DraneZo.Devices
{
	public sealed class TextDevice : PageDevice
	{
		private TextExtractionOptions textExtractionOptions;

		private Encoding textEncoding;

		public TextDevice(TextExtractionOptions extractionOptions)
		{
			Initialize(extractionOptions, Encoding.Unicode);
		}

		public TextDevice()
		{
			Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), Encoding.Unicode);
		}

		public TextDevice(Encoding encoding)
		{
			Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), encoding);
		}

		public TextDevice(TextExtractionOptions extractionOptions, Encoding encoding)
		{
			Initialize(extractionOptions, encoding);
		}

		private void Initialize(TextExtractionOptions extractionOptions, Encoding encoding)
		{
			textExtractionOptions = extractionOptions;
			textEncoding = encoding;
		}

		public TextExtractionOptions ExtractionOptions
		{
			get
			{
				return textExtractionOptions;
			}
			set
			{
				textExtractionOptions = value;
			}
		}

		public Encoding Encoding
		{
			get
			{
				return textEncoding;
			}
			set
			{
				textEncoding = value;
			}
		}

		public override void Process(Page page, Stream output)
		{
			if (page == null)
			{
				throw new NullReferenceException("page");
			}
			TextAbsorber textAbsorber = new TextAbsorber(textExtractionOptions);
			textAbsorber.Visit(page);
			string text = textAbsorber.Text;
			// GetBytes adds no byte order mark, so Unicode output is bare UTF-16 little-endian:
			// the text "Hi" becomes 4 bytes.
			byte[] bytes = textEncoding.GetBytes(text);
			// The whole text is buffered and written in one call, and the stream is neither
			// flushed nor closed here.
			output.Write(bytes, 0, bytes.Length);
		}
	}
}
