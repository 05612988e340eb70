/*
 * Abstract base for writers that send rendered page bitmaps to an output stream under the given
 * image options. Subclasses supply WriteBitmap, CanWritePage and Dispose, and may override Finish,
 * which does nothing here. Create always returns a TiffPageWriter.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using Aspose.Cells.Rendering;

internal abstract class PageWriter : IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected ImageOrPrintOptions options;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected bool keepOpen;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected int pageCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	protected Stream outputStream;

	public abstract void Dispose();

	internal abstract void WriteBitmap(Bitmap bitmap);

	internal abstract bool CanWritePage();

	internal virtual void Finish()
	{
	}

	protected PageWriter(ImageOrPrintOptions imgOptions, int expectedPagesNumber, bool isGray, Stream stream)
	{
		this.options = imgOptions;
		this.pageCount = expectedPagesNumber;
		this.keepOpen = isGray;
		this.outputStream = stream;
	}

	/// <summary>
	/// True only when the TIFF compression option is CCITT3 or CCITT4.
	/// </summary>
	protected bool UsesFaxCompression()
	{
		if (this.options.TiffCompression != TiffCompression.CompressionCCITT3)
		{
			return this.options.TiffCompression == TiffCompression.CompressionCCITT4;
		}
		return true;
	}

	internal static PageWriter Create(ImageOrPrintOptions imgOptions, int expectedPagesNumber, bool isGray, Stream stream)
	{
		return new TiffPageWriter(imgOptions, expectedPagesNumber, isGray, stream);
	}
}
