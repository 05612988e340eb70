/*
 * Turns an image, including a multi-frame one, into a Word document on A4 pages with the requested
 * orientation. Each page frame is selected in turn, re-encoded in the bitmap's own format and
 * inserted as an image, with a new-page section break before every frame after the first. The
 * result is saved as DOC when the convert options ask for Doc, and as DOCX in every other case.
 * The bitmap is disposed even if saving fails.
 */
using System.IO;
using ZenbeMex;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;


#nullable enable
internal sealed class ImageToWordConverter
{
	private readonly ComposerFactory composerFactory;

	private readonly ConvertOptions convertOptions;

	public ImageToWordConverter(ComposerFactory composerFactory, ConvertOptions convertOptions)
	{
		this.composerFactory = composerFactory;
		this.convertOptions = convertOptions;
	}

	public void WriteImagesToWord(Stream output, Stream input, Orientation orientation)
	{
		Document val = DocumentLoader2.CreateWordDocument();
		DocumentBuilder val2 = new DocumentBuilder(val);
		val2.PageSetup.PaperSize = PaperSize.A4;
		val2.PageSetup.Orientation = orientation;
		// The input is rewound because an earlier reader may have left it at the end. This
		// requires the stream to be seekable.
		input.Seek(0L, SeekOrigin.Begin);
		System.Drawing.Bitmap val3 = DocumentLoader2.LoadBitmap(input);
		try
		{
			// A single-frame image gives a count of 1, which produces one page and no breaks.
			// Three frames produce three images separated by two section breaks.
			int frameCount = val3.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page);
			for (int i = 0; i < frameCount; i++)
			{
				if (i != 0)
				{
					val2.InsertBreak(BreakType.SectionBreakNewPage);
				}

				val3.SelectActiveFrame(System.Drawing.Imaging.FrameDimension.Page, i);
				MemoryStream val4 = new MemoryStream();
				try
				{
					// Saving after SelectActiveFrame encodes only the current frame, giving the
					// bytes for one page's image.
					val3.Save(val4, val3.RawFormat);
					val2.InsertImage(val4.ToArray());
				}
				finally
				{
					val4.Dispose();
				}
			}

			SaveFormat val5 = (convertOptions.Format == WordProcessingFileType.Doc) ? SaveFormat.Doc : SaveFormat.Docx;
			val.Save(output, val5);
		}
		finally
		{
			if (val3 != null)
			{
				val3.Dispose();
			}
		}
	}
}
