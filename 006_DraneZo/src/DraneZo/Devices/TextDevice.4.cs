/*
 * Extracts a page's text with a TextAbsorber built from the current options, encodes the string
 * with the chosen Encoding and writes the bytes to the stream. Constructors that omit either
 * setting default to Pure formatting mode and Encoding.Unicode.
 */
using DraneZo.Text;
using System;
using System.IO;
using System.Text;

namespace DraneZo.Devices
{
	public sealed class TextDevice : PageDevice
	{
		private TextExtractionOptions options;

		private Encoding textEncoding;

		public TextExtractionOptions ExtractionOptions
		{
			get
			{
				return options;
			}
			set
			{
				options = value;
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

		public TextDevice(TextExtractionOptions extractionOptions)
		{
			Initialize(extractionOptions, System.Text.Encoding.Unicode);
		}

		public TextDevice()
		{
			Initialize(new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Pure), System.Text.Encoding.Unicode);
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
			options = extractionOptions;
			textEncoding = encoding;
		}

		public override void Process(Page page, Stream output)
		{
			if (page == null)
			{
				throw new NullReferenceException("page");
			}
			TextAbsorber textAbsorber = new TextAbsorber(options);
			textAbsorber.Visit(page);
			// GetBytes emits no byte order mark. The stream is neither flushed nor closed, so the
			// caller keeps ownership of it.
			byte[] bytes = textEncoding.GetBytes(textAbsorber.Text);
			output.Write(bytes, 0, bytes.Length);
		}
	}
}
