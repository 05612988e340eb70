/*
 * Renders a workbook's worksheets into pages and writes them as raster images, metafiles, SVG,
 * printer output, or paginated documents (PDF, XPS, PCL, OFD). Most output paths first change the
 * workbook temporarily: they turn off CheckExcelRestriction, cap over-wide columns, force shapes
 * to MoveAndSize placement, and swap per-sheet row, column and access-cache state into rendering
 * mode. They then draw through PageWriter and call RestoreWorkbook, usually in a finally block, to
 * undo those changes. CollectPages and CollectSheetPages store ListHelper pages in the pages list,
 * and the single-page render methods index into that list, so collection must come first. SavePdf
 * and SavePaginated build and draw their pages inline without storing them.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Properties;
using Aspose.Cells.Rendering;

/// <summary>
/// Holds the state for one rendering session: the collected pages, the PageWriter drawing target,
/// per-sheet backups of row, column, shape and cache state, and hashtables linking hyperlinks and
/// bookmarks to PDF destinations.
/// </summary>
internal sealed class WorkbookRenderer
{
	/// <summary>
	/// Captures CheckExcelRestriction so RestoreWorkbook can write it back, and sizes every
	/// per-sheet array to the worksheet count at this moment. cacheOptions gets one extra slot, at
	/// index Count, for the workbook-level cache options.
	/// </summary>
	internal WorkbookRenderer(Workbook book)
	{
		this.book = book;
		this.chkBlack = book.Settings.CheckExcelRestriction;
		this.pages = new ArrayList();
		this.linkCells = new Hashtable();
		this.linkPositions = new Hashtable();
		this.bookmarkEntries = new Hashtable();
		this.linkElements = new Hashtable();
		this.rowCollections = new RowCollection3[book.Worksheets.Count];
		this.activeRanges = new IScaler[this.rowCollections.Length];
		this.columnBuffers = new CellFormatBuffer[this.rowCollections.Length];
		this.accessors = new Accessor[this.rowCollections.Length];
		this.cacheOptions = new AccessCacheOptions[this.rowCollections.Length + 1];
		this.drawingXfsCaches = new Hashtable[this.rowCollections.Length];
		this.sheetRenderOptions = new Hashtable();
	}

	/// <summary>
	/// Renders one collected page through PageRenderer with the given builder attached, and returns
	/// the two-element array that starts as {1, 1} and is handed to RenderPage. Returns null when
	/// index is past the last page. A negative index throws from the ArrayList indexer and, being
	/// inside the try, comes out as a FileFormat CellsException.
	/// </summary>
	internal int[] RenderPageSizes(int index, Stream stream, SheetBandBuilder builder, ImageOrPrintOptions options)
	{
		int[] array = new int[]
		{
			1,
			1
		};
		try
		{
			if (index >= this.pages.Count)
			{
				return null;
			}
			// CollectPages restores the workbook before it returns, so each draw must put the
			// capped columns, shape placements and per-sheet rendering state back before touching
			// the page.
			this.ReapplyPreparation(options);
			ListHelper previewPage = (ListHelper)this.pages[index];
			// abuq is set on the shared page object, so the builder stays attached to that page
			// after this call.
			previewPage.abuq = builder;
			PageRenderer.RenderPage(previewPage, stream, this.PageWriter, options, array);
		}
		catch (CellsException exception)
		{
			// A CellsException is reported and rethrown unchanged; any other exception is reported
			// and wrapped in a FileFormat CellsException that carries only the original message,
			// so callers see one exception type.
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			// Runs on the early null return as well. The false flag is forwarded to the
			// workbook-level cache restore, while the save and collect methods pass true.
			this.RestoreWorkbook(false);
		}
		return array;
	}

	/// <summary>
	/// Writes one page as a metafile: chbj selects RenderPageAtResolution, otherwise
	/// RenderPageScaled. An index past the end returns with nothing written, but the finally still
	/// restores the workbook.
	/// </summary>
	internal void RenderPageToStream(int index, Stream stream, ImageOrPrintOptions options)
	{
		try
		{
			if (index >= this.pages.Count)
			{
				return;
			}
			this.ReapplyPreparation(options);
			ListHelper p = (ListHelper)this.pages[index];
			// Both branches receive the same page, stream, PageWriter and options; only the
			// metafile routine differs.
			if (options.chbj)
			{
				MetafileRenderer.RenderPageAtResolution(p, stream, this.PageWriter, options);
			}
			else
			{
				MetafileRenderer.RenderPageScaled(p, stream, this.PageWriter, options);
			}
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
	}

	/// <summary>
	/// Dispatches on the output kind. The Xps save format takes precedence over ImageType. Metafile
	/// types go to RenderPageToStream, Jpeg/Bmp/Png/Gif render a Bitmap first and then encode it,
	/// and Tiff and Svg have their own paths. An ImageType not listed falls out of the switch and
	/// writes nothing.
	/// </summary>
	internal void RenderPageByImageType(int index, ImageOrPrintOptions options, Stream stream)
	{
		if (options.SaveFormat == SaveFormat.Xps)
		{
			try
			{
				this.ReapplyPreparation(options);
				XpsWriter xpsSaveWriter = new XpsWriter(options.chdq(this.book.Worksheets.cjgf().Name), stream);
				xpsSaveWriter.bsng(options.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer);
				ListHelper object0 = (ListHelper)this.pages[index];
				xpsSaveWriter.psc((IDrawable2)object0);
				xpsSaveWriter.psc();
			}
			finally
			{
				this.RestoreWorkbook(false);
			}
			return;
		}
		ImageType imageType = options.ImageType;
		switch (imageType)
		{
		case ImageType.Emf:
		case ImageType.OfficeCompatibleEmf:
		case ImageType.Wmf:
			this.RenderPageToStream(index, stream, options);
			return;
		case ImageType.Jpeg:
		{
			// RenderPageBitmap returns null only when index is past the last page, so in that case
			// nothing is written to the stream.
			Bitmap image = this.RenderPageBitmap(index, options);
			if (image == null)
			{
				return;
			}
			ImageFormatHelper.SaveAsJpeg(image, stream, options.Quality);
			image.Dispose();
			return;
		}
		case ImageType.Bmp:
		case ImageType.Png:
		case ImageType.Gif:
		{
			Bitmap image2 = this.RenderPageBitmap(index, options);
			if (image2 == null)
			{
				return;
			}
			// ImageLoader.ToImageFormat maps the ImageType to the System.Drawing ImageFormat that
			// Bitmap.Save needs.
			image2.Save(stream, ImageLoader.ToImageFormat(imageType));
			image2.Dispose();
			return;
		}
		case ImageType.Tiff:
			this.RenderPageToTiff(index, options, stream);
			return;
		case ImageType.Svg:
			this.RenderPageToSvg(index, options, stream);
			return;
		}
	}

	/// <summary>
	/// Draws the page into the stream with PageWriter.awej(page, stream) followed by awel. An index
	/// out of range throws from the ArrayList indexer, and exceptions propagate unwrapped; the
	/// workbook is still restored.
	/// </summary>
	private void RenderPageToSvg(int index, ImageOrPrintOptions options, Stream stream)
	{
		try
		{
			this.ReapplyPreparation(options);
			ListHelper p = (ListHelper)this.pages[index];
			this.PageWriter.awej(p, stream);
			this.PageWriter.awel();
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
	}

	/// <summary>
	/// Fills the caller's SheetLayoutCache from the page before drawing. It copies four values from
	/// abuc.bztx and two from abuc, plus both akdi entries of the sheet's RenderOptions. It then
	/// attaches the layout and the page's abvq render context to the page and draws it with
	/// BlankStyle.bmvg. The {1, 1} array and the null return for an index past the end work as in
	/// RenderPageSizes.
	/// </summary>
	internal int[] RenderPageWithMetadata(int index, Stream stream, SheetLayoutCache layout, ImageOrPrintOptions options)
	{
		int[] array = new int[]
		{
			1,
			1
		};
		try
		{
			if (index >= this.pages.Count)
			{
				return null;
			}
			this.ReapplyPreparation(options);
			ListHelper previewPage = (ListHelper)this.pages[index];
			layout.amaa = previewPage.abuc.bztx.auab;
			layout.amab = previewPage.abuc.bztx.auad;
			layout.amac = previewPage.abuc.bztx.auaa;
			layout.amad = previewPage.abuc.bztx.auac;
			layout.alzy = previewPage.abuc.bzui;
			layout.alzz = previewPage.abuc.bzuj;
			// sheetRenderOptions must already hold an entry for this page's sheet index. A missing
			// entry casts to null, the akdi access then throws, and the error is rewrapped as a
			// FileFormat CellsException.
			RenderOptions renderOptions = (RenderOptions)this.sheetRenderOptions[previewPage.abua.Index];
			layout.alzx[0] = renderOptions.akdi[0];
			layout.alzx[1] = renderOptions.akdi[1];
			previewPage.abus = layout;
			previewPage.abus.RenderContext = previewPage.abvq;
			BlankStyle.bmvg(previewPage, stream, this.PageWriter, options, array);
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
		return array;
	}

	/// <summary>
	/// Encodes one page's bitmap as TIFF. The codec mode is 2 for Floyd-Steinberg dithering and 1
	/// for any other binarization method, and the third argument is false here, whereas
	/// RenderAllPages passes true for its multi-page codec.
	/// </summary>
	[BoolFlag(true)]
	private void RenderPageToTiff(int index, ImageOrPrintOptions options, Stream stream)
	{
		global::PageWriter tiffFrameCodec = global::PageWriter.Create(options, options.TiffBinarizationMethod == ImageBinarizationMethod.FloydSteinbergDithering ? 2 : 1, false, stream);
		tiffFrameCodec.WriteBitmap(this.RenderPageBitmap(index, options));
		tiffFrameCodec.Dispose();
	}

	/// <summary>
	/// FileMode.Create creates or truncates the file, and the stream is disposed even if rendering
	/// throws. An index past the end leaves an empty file for the raster and metafile types,
	/// because those paths return without writing.
	/// </summary>
	internal void RenderPageToFile(int index, string file, ImageOrPrintOptions options)
	{
		FileStream fileStream = new FileStream(file, FileMode.Create);
		try
		{
			this.RenderPageByImageType(index, options, fileStream);
		}
		finally
		{
			fileStream.Dispose();
		}
	}

	/// <summary>
	/// Draws one page inside a PrintDocument PrintPage handler and returns whether pages remain,
	/// which the caller can use for e.HasMorePages. The incoming transform offset is treated as
	/// hundredths of an inch and moved to pixels. For example, OffsetX 50 at DpiX 600 adds 50 / 100
	/// * 600 - 50 = 250, for a total offset of 300 pixels.
	/// </summary>
	internal bool PrintPage(int index, ImageOrPrintOptions options, PrintPageEventArgs e)
	{
		Graphics graphics = e.Graphics;
		Matrix transform = graphics.Transform;
		graphics.PageUnit = GraphicsUnit.Pixel;
		graphics.TranslateTransform(transform.OffsetX / 100f * graphics.DpiX - transform.OffsetX, transform.OffsetY / 100f * graphics.DpiY - transform.OffsetY);
		graphics.Clear(Color.White);
		try
		{
			this.ReapplyPreparation(options);
			ListHelper previewPage = (ListHelper)this.pages[index];
			// When this page's abua.Index differs from the previous page's, awek is called before
			// drawing, the same sheet-change step that the save loops take.
			if (index > 0 && ((ListHelper)this.pages[index - 1]).abua.Index != previewPage.abua.Index)
			{
				this.PageWriter.awek();
			}
			this.PageWriter.awej(previewPage, graphics);
			this.PageWriter.awel();
			// True for every page but the last. An index past the end throws from the indexer
			// rather than returning false.
			return index < this.pages.Count - 1;
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
	}

	/// <summary>
	/// Draws one page onto a caller-supplied Graphics at the options' resolution and returns false
	/// only when index is past the end. The graphics state is saved before drawing and restored
	/// afterwards, but Clear paints the whole clip region of the target white.
	/// </summary>
	internal bool DrawPageToGraphics(int index, ImageOrPrintOptions options, Graphics graphics)
	{
		try
		{
			if (index >= this.pages.Count)
			{
				return false;
			}
			this.ReapplyPreparation(options);
			ListHelper previewPage = (ListHelper)this.pages[index];
			GraphicsState gstate = graphics.Save();
			graphics.PageUnit = GraphicsUnit.Pixel;
			graphics.Clear(Color.White);
			// The scale is the requested resolution divided by UnitConverter3.GetDpi(): if
			// GetDpi() returns 96, a HorizontalResolution of 192 draws at 2x horizontally.
			graphics.ScaleTransform((float)options.HorizontalResolution / (float)UnitConverter3.GetDpi(), (float)options.VerticalResolution / (float)UnitConverter3.GetDpi());
			this.PageWriter.awej(previewPage, graphics);
			this.PageWriter.awel();
			graphics.Restore(gstate);
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
		return true;
	}

	/// <summary>
	/// Fits a page into a pageWidth by pageHeight pixel box at (x, y), keeping its aspect ratio.
	/// abui and abuj times the graphics DPI give the page size in pixels, the smaller of the two
	/// fit ratios becomes the uniform scale, and drawing is clipped to the scaled page.
	/// </summary>
	internal bool DrawPageScaled(int index, ImageOrPrintOptions options, Graphics graphics, float x, float y, float pageWidth, float pageHeight)
	{
		try
		{
			if (index >= this.pages.Count)
			{
				return false;
			}
			this.ReapplyPreparation(options);
			ListHelper previewPage = (ListHelper)this.pages[index];
			GraphicsState gstate = graphics.Save();
			graphics.PageUnit = GraphicsUnit.Pixel;
			graphics.TranslateTransform(x, y);
			float num = 1f;
			// Example: abui 8, abuj 10, DPI 100, box 400 by 600. The ratios are 400 / 800 = 0.5
			// and 600 / 1000 = 0.6, so the scale is 0.5 and the clip is 400 by 500. A zero or
			// negative box dimension keeps scale 1.
			if (pageWidth > 0f && pageHeight > 0f)
			{
				float num2 = (float)(pageWidth / (previewPage.abui * graphics.DpiX));
				float num3 = (float)(pageHeight / (previewPage.abuj * graphics.DpiY));
				num = Math.Min(num2, num3);
			}
			float num4 = (float)previewPage.abui * graphics.DpiX * num;
			float num5 = (float)previewPage.abuj * graphics.DpiY * num;
			graphics.SetClip(new RectangleF(0f, 0f, num4, num5));
			graphics.Clear(Color.White);
			graphics.ScaleTransform(num, num);
			this.PageWriter.awej(previewPage, graphics);
			this.PageWriter.awel();
			graphics.Restore(gstate);
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
		return true;
	}

	/// <summary>
	/// Renders one page to a new Bitmap that the caller owns and must dispose. Positive chcr and
	/// chcs fix the pixel size; otherwise the size is the page extent (abui, abuj) times the
	/// options' resolutions, rounded up. After the workbook is restored, the bitmap may be swapped
	/// for a converted copy from BitmapCloner, and the original is then disposed.
	/// </summary>
	internal Bitmap RenderPageBitmap(int index, ImageOrPrintOptions options)
	{
		Bitmap bitmap = null;
		ListHelper previewPage = null;
		float widthScale;
		float heightScale;
		try
		{
			if (index >= this.pages.Count)
			{
				return null;
			}
			this.ReapplyPreparation(options);
			previewPage = (ListHelper)this.pages[index];
			// A page whose abui times abuj is below 0.001 is rejected with InvalidData before any
			// bitmap is allocated.
			if (previewPage.abui * previewPage.abuj < 0.001)
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301172816));
			}
			// Example: chcr 800, chcs 600, page 8 by 10, GetDpi() 100. widthScale is 800 / 800 = 1
			// and heightScale is 600 / 1000 = 0.6. With chct set, both become 0.6 and the bitmap
			// is ceil(480) by ceil(600) = 480 by 600. Without chct it stays 800 by 600 and the
			// page is stretched unevenly.
			if (options.chcr > 0 && options.chcs > 0)
			{
				int num = options.chcr;
				int num2 = options.chcs;
				widthScale = (float)(options.chcr / (previewPage.abui * UnitConverter3.GetDpi()));
				heightScale = (float)(options.chcs / (previewPage.abuj * UnitConverter3.GetDpi()));
				if (options.chct)
				{
					heightScale = (widthScale = Math.Min(widthScale, heightScale));
					num = (int)Math.Ceiling(previewPage.abui * UnitConverter3.GetDpi() * widthScale);
					num2 = (int)Math.Ceiling(previewPage.abuj * UnitConverter3.GetDpi() * heightScale);
				}
				bitmap = ImageFormatHelper.CreateValidatedBitmap(num, num2, options.PixelFormat);
			}
			else
			{
				bitmap = ImageFormatHelper.CreateValidatedBitmap((int)Math.Ceiling(previewPage.abui * options.HorizontalResolution), (int)Math.Ceiling(previewPage.abuj * options.VerticalResolution), options.PixelFormat);
				// When cbpb reports false for the new bitmap, the scale comes from the bitmap's
				// own resolution; otherwise it comes from GetDpi(), as in the fixed-size branch.
				if (!CellsHelper.cbpb(bitmap))
				{
					widthScale = options.HorizontalResolution / (float)bitmap.HorizontalResolution;
					heightScale = options.VerticalResolution / (float)bitmap.VerticalResolution;
				}
				else
				{
					widthScale = (float)options.HorizontalResolution / (float)UnitConverter3.GetDpi();
					heightScale = (float)options.VerticalResolution / (float)UnitConverter3.GetDpi();
				}
			}
			Graphics graphics = Graphics.FromImage(bitmap);
			graphics.PageUnit = GraphicsUnit.Pixel;
			graphics.SmoothingMode = options.SmoothingMode;
			graphics.TextRenderingHint = options.TextRenderingHint;
			// Color.Empty has zero alpha, so unpainted areas stay transparent only when the pixel
			// format has an alpha channel.
			if (options.Transparent)
			{
				graphics.Clear(Color.Empty);
			}
			else
			{
				graphics.Clear(Color.White);
			}
			graphics.ScaleTransform(widthScale, heightScale);
			this.PageWriter.awej(previewPage, graphics);
			this.PageWriter.awel();
			graphics.Dispose();
			// SetResolution runs after drawing and only changes the DPI stored with the image, not
			// its pixel size.
			bitmap.SetResolution((float)options.HorizontalResolution, (float)options.VerticalResolution);
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
		// Post-processing happens after the finally block has restored the workbook. When chbi and
		// abwc are false and the sheet's page setup is BlackAndWhite, vlq makes the copy; when
		// chbi is true, vlp does; otherwise the original bitmap is returned.
		if (!options.chbi && !previewPage.abwc && previewPage.abua.cjaf().BlackAndWhite)
		{
			Bitmap result2 = BitmapCloner.vlq(bitmap);
			bitmap.Dispose();
			return result2;
		}
		if (options.chbi)
		{
			Bitmap bitmap2 = BitmapCloner.vlp(bitmap);
			bitmap.Dispose();
			return bitmap2;
		}
		return bitmap;
	}

	/// <summary>
	/// Writes the selected pages to one stream, but only for ImageType Tiff or SaveFormat Xps; any
	/// other combination returns false with no output. Returns true when output completes, and
	/// false if book.cisg.aocx() reports true between XPS pages.
	/// </summary>
	internal bool RenderAllPages(Stream stream, ImageOrPrintOptions options)
	{
		ImageType imageType = options.ImageType;
		try
		{
			if (imageType == ImageType.Tiff)
			{
				global::PageWriter tiffFrameCodec = global::PageWriter.Create(options, options.TiffBinarizationMethod == ImageBinarizationMethod.FloydSteinbergDithering ? 2 : 1, true, stream);
				int previousSheetIndex = -1;
				int count = this.pages.Count;
				for (int i = 0; i < count; i++)
				{
					// Stop rule: with PageIndex 2 and PageCount 3, indexes 0 to 4 are handled and
					// the loop breaks at 5, because 5 - 2 >= 3. Pages 0 and 1 are rendered and
					// discarded, not written.
					if (i - options.PageIndex >= options.PageCount)
					{
						break;
					}
					ListHelper previewPage = (ListHelper)this.pages[i];
					// The sheet-change call goes to this.PageWriter, not to the TIFF codec.
					if (previewPage.abua.Index != previousSheetIndex && previousSheetIndex != -1)
					{
						this.PageWriter.awek();
					}
					bool handled = false;
					if (i < options.PageIndex)
					{
						Bitmap skipped = this.RenderPageBitmap(i, options);
						if (skipped != null)
						{
							skipped.Dispose();
						}
					}
					else
					{
						// The callback receives the absolute page index and the total page count.
						// If IsToOutput is false, the page is still rendered and then dropped; if
						// HasMorePages is false after a page, the loop ends early.
						if (options.PageSavingCallback != null)
						{
							PageStartSavingArgs pageStartSavingArgs = new PageStartSavingArgs(i, count);
							options.PageSavingCallback.PageStartSaving(pageStartSavingArgs);
							if (!pageStartSavingArgs.IsToOutput)
							{
								Bitmap notOutput = this.RenderPageBitmap(i, options);
								if (notOutput != null)
								{
									notOutput.Dispose();
								}
								handled = true;
							}
						}
						if (!handled)
						{
							tiffFrameCodec.WriteBitmap(this.RenderPageBitmap(i, options));
						}
						if (options.PageSavingCallback != null)
						{
							PageEndSavingArgs pageEndSavingArgs = new PageEndSavingArgs(i, count);
							options.PageSavingCallback.PageEndSaving(pageEndSavingArgs);
							if (!pageEndSavingArgs.HasMorePages)
							{
								break;
							}
						}
					}
					previousSheetIndex = previewPage.abua.Index;
				}
				// When CanWritePage is true the codec is finished; otherwise a blank bitmap is
				// written, sized as a fixed default width and height times GetDpi().
				if (tiffFrameCodec.CanWritePage())
				{
					tiffFrameCodec.Finish();
				}
				else
				{
					Bitmap blank = ImageFormatHelper.CreateValidatedBitmap((int)(8.267716535433072 * (float)UnitConverter3.GetDpi()), (int)(11.692913385826772 * (float)UnitConverter3.GetDpi()), options.PixelFormat);
					tiffFrameCodec.WriteBitmap(blank);
				}
				tiffFrameCodec.Dispose();
				return true;
			}
			// Reached only for non-TIFF output; the TIFF path reapplies preparation inside each
			// RenderPageBitmap call instead.
			this.ReapplyPreparation(options);
			if (options.SaveFormat == SaveFormat.Xps)
			{
				XpsWriter xpsSaveWriter = new XpsWriter(options.chdq(this.book.Worksheets.cjgf().Name), stream);
				xpsSaveWriter.bsng(options.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer);
				// A local feh wraps the XPS writer, separate from this.PageWriter, and receives
				// the first requested page index through awej(PageIndex) before the loop.
				feh xpsPageWriter = new feh(xpsSaveWriter);
				xpsPageWriter.awej(options.PageIndex);
				int previousSheetIndex = -1;
				for (int j = 0; j < this.pages.Count; j++)
				{
					if (j - options.PageIndex >= options.PageCount)
					{
						break;
					}
					ListHelper previewPage = (ListHelper)this.pages[j];
					if (previewPage.abua.Index != previousSheetIndex && previousSheetIndex != -1)
					{
						xpsPageWriter.awek();
					}
					// Every 200 pages, if managed memory (GC.GetTotalMemory reports bytes) has
					// grown by more than 100,000,000 since the recorded level, a full collection
					// runs and memorySize takes the new level. Because memorySize starts at
					// 100,000,000, the first collection needs more than 200,000,000 bytes in use.
					if (j % 200 == 0 && j != 0)
					{
						long totalMemory = GC.GetTotalMemory(false);
						if (totalMemory - this.memorySize > 100000000L)
						{
							this.memorySize = totalMemory;
							GC.Collect();
							GC.WaitForPendingFinalizers();
						}
					}
					// A failure on one XPS page is reported and skipped, so the remaining pages
					// are still written.
					try
					{
						xpsPageWriter.awej(previewPage);
					}
					catch (Exception e)
					{
						ExceptionFormatter.ReportException(e);
					}
					previousSheetIndex = previewPage.abua.Index;
					// A true result from book.cisg.aocx() stops after the current page and returns
					// false without the closing awel call.
					if (this.book.cisg.aocx())
					{
						return false;
					}
				}
				xpsPageWriter.awel();
				return true;
			}
			if (stream == null)
			{
				return false;
			}
		}
		finally
		{
			this.RestoreWorkbook(false);
		}
		return false;
	}

	/// <summary>
	/// Puts every sheet into rendering state. Visible sheets go through PrepareSheet; hidden ones
	/// only get chos(jbm.Restricted), and their chom row collection is saved. The workbook-level
	/// options from cirv.auxr() are stored in the extra cacheOptions slot before Rendering,
	/// Formulas and Values access is added, so RestoreWorkbook can pass their complement back to
	/// auxq.
	/// </summary>
	private void PrepareWorkbook(ImageOrPrintOptions options)
	{
		this.book.Settings.CheckExcelRestriction = false;
		for (int i = 0; i < this.rowCollections.Length; i++)
		{
			Worksheet worksheet = this.book.Worksheets[i];
			if (worksheet.IsVisible)
			{
				this.PrepareSheet(worksheet, options, false);
			}
			else
			{
				Cells cells = worksheet.Cells;
				cells.Rows.chos(jbm.Restricted);
				this.rowCollections[i] = cells.Rows.chom;
			}
		}
		this.cacheOptions[this.rowCollections.Length] = this.book.cirv.auxr();
		this.book.cirv.auxq(AccessFlags.sno(AccessFlag.Rendering | AccessFlag.Formulas | AccessFlag.Values, CacheMode.None), CellFlags2.Cached);
	}

	/// <summary>
	/// Switches one sheet into rendering state and saves what ReapplyPreparation and
	/// RestoreWorkbook need. That is the chom row collection, the chon accessor after the Styled
	/// row change, a ColumnCollection2 over columns up to 16383, an ActiveRangeContext installed on
	/// Cells, and the sheet's previous access options. With allSheets true, it also records every
	/// other sheet's options, switches those without full cache access to Restricted rows, and sets
	/// the workbook-level flags as PrepareWorkbook does.
	/// </summary>
	private void PrepareSheet(Worksheet worksheet, ImageOrPrintOptions options, bool allSheets)
	{
		this.book.Settings.CheckExcelRestriction = false;
		this.LimitColumnWidths(worksheet, options);
		this.SaveShapePlacements(worksheet);
		Cells cells = worksheet.Cells;
		int index = worksheet.Index;
		cells.Rows.chos(jbm.Rendering);
		this.rowCollections[index] = cells.Rows.chom;
		cells.Rows.chos(RowFlags.Styled, true);
		// A non-null accessors entry marks the sheet as fully prepared. ReapplyPreparation and
		// RestoreWorkbook touch chon, cbmh and cbmi only for such sheets.
		this.accessors[index] = cells.Rows.chon;
		this.columnBuffers[index] = new ColumnCollection2(cells, 16383);
		cells.cbmh = this.columnBuffers[index];
		this.activeRanges[index] = new ActiveRangeContext(cells, -1, -1);
		cells.cbmi = this.activeRanges[index];
		this.cacheOptions[this.rowCollections.Length] = this.book.cirv.auxr();
		CellAccessCache accessCache = worksheet.cixu;
		// The sheet's options are read before Rendering access is added, so the saved value is the
		// sheet's own setting.
		this.cacheOptions[index] = accessCache.GetAccessOptions();
		accessCache.AddAccessOptions(AccessFlags.sno(AccessFlag.Rendering, CacheMode.None));
		// Sheets where cjaa() is true get a fresh drawingXfsCaches table and a ciya.ciga() call;
		// ReapplyPreparation calls ciya.cigb() under the same condition.
		if (worksheet.cjaa())
		{
			this.drawingXfsCaches[index] = new Hashtable();
			worksheet.ciya.ciga();
		}
		if (allSheets)
		{
			for (int i = 0; i < this.rowCollections.Length; i++)
			{
				if (i != index)
				{
					Worksheet other = this.book.Worksheets[i];
					this.cacheOptions[i] = other.cixu.GetAccessOptions();
					if (!other.cixu.HasAccess(CacheMode.Full))
					{
						Cells otherCells = this.book.Worksheets[i].Cells;
						otherCells.Rows.chos(jbm.Restricted);
						this.rowCollections[i] = otherCells.Rows.chom;
					}
				}
			}
			this.cacheOptions[this.rowCollections.Length] = this.book.cirv.auxr();
			this.book.cirv.auxq(AccessFlags.sno(AccessFlag.Rendering | AccessFlag.Formulas | AccessFlag.Values, CacheMode.None), CellFlags2.Cached);
		}
	}

	/// <summary>
	/// Rebuilds the rendering state from the objects that PrepareWorkbook or PrepareSheet saved,
	/// without recreating them. Column capping and the shape backup run once for each run of
	/// consecutive pages from the same sheet, in page order. Then every sheet gets its saved chom
	/// back and, if fully prepared, its accessor, column buffer and active range, before Rendering
	/// access is added again.
	/// </summary>
	private void ReapplyPreparation(ImageOrPrintOptions options)
	{
		this.book.Settings.CheckExcelRestriction = false;
		if (this.pages != null && this.pages.Count > 0)
		{
			int previousSheetIndex = -1;
			foreach (ListHelper previewPage in this.pages)
			{
				if (previewPage.abua != null && previewPage.abua.Index != previousSheetIndex)
				{
					previousSheetIndex = previewPage.abua.Index;
					this.LimitColumnWidths(previewPage.abua, options);
					this.SaveShapePlacements(previewPage.abua);
				}
			}
		}
		for (int i = 0; i < this.rowCollections.Length; i++)
		{
			Worksheet worksheet = this.book.Worksheets[i];
			Cells cells = worksheet.Cells;
			cells.Rows.chom = this.rowCollections[i];
			if (this.accessors[i] != null)
			{
				cells.Rows.chon = this.accessors[i];
				cells.cbmh = this.columnBuffers[i];
				cells.cbmi = this.activeRanges[i];
			}
			CellAccessCache accessCache = worksheet.cixu;
			// cacheOptions[i] is overwritten on each call, so it holds the sheet's options as they
			// were just before this reapply.
			this.cacheOptions[i] = accessCache.GetAccessOptions();
			accessCache.AddAccessOptions(AccessFlags.sno(AccessFlag.Rendering, CacheMode.None));
			if (worksheet.cjaa())
			{
				worksheet.ciya.cigb();
			}
		}
		this.cacheOptions[this.rowCollections.Length] = this.book.cirv.auxr();
		this.book.cirv.auxq(AccessFlags.sno(AccessFlag.Rendering | AccessFlag.Formulas | AccessFlag.Values, CacheMode.None), CellFlags2.Cached);
	}

	/// <summary>
	/// Undoes the rendering state. For every sheet, it resets row mode with chos(); for fully
	/// prepared sheets it also calls chot, cbnm and cbnl; it then removes the complement of the
	/// saved access options. Finally it restores the workbook-level options (forwarding flag),
	/// column widths, shape placements and the CheckExcelRestriction value captured at
	/// construction.
	/// </summary>
	internal void RestoreWorkbook(bool flag)
	{
		for (int i = 0; i < this.rowCollections.Length; i++)
		{
			Worksheet worksheet = this.book.Worksheets[i];
			Cells cells = worksheet.Cells;
			cells.Rows.chos();
			if (this.accessors[i] != null)
			{
				cells.Rows.chot();
				cells.cbnm();
				cells.cbnl();
			}
			worksheet.cixu.RemoveAccessOptions(~this.cacheOptions[i]);
		}
		this.book.cirv.auxq(~this.cacheOptions[this.rowCollections.Length], flag);
		// Every worksheet is visited, including ones this session never touched; those have no
		// backup entries and are left as they are.
		foreach (Worksheet worksheet in this.book.Worksheets)
		{
			this.RestoreColumnWidths(worksheet);
			this.RestoreShapePlacements(worksheet);
		}
		this.book.Settings.CheckExcelRestriction = this.chkBlack;
	}

	/// <summary>
	/// Backs up each shape's current placement (cejl), keyed by sheet index, and sets MoveAndSize
	/// so shapes move and size with their cells while the capped column widths are in effect.
	/// Sheets where cjav() is false keep no backup.
	/// </summary>
	private void SaveShapePlacements(Worksheet worksheet)
	{
		if (!worksheet.cjav())
		{
			return;
		}
		PlacementType[] placements = new PlacementType[worksheet.ciys.Count];
		this.backupPlacements[worksheet.Index] = placements;
		for (int i = 0; i < placements.Length; i++)
		{
			Shape shape = worksheet.ciys[i];
			placements[i] = shape.cejl();
			shape.ceif(PlacementType.MoveAndSize);
		}
	}

	/// <summary>
	/// Puts the backed-up placements back by position in the shape collection and clears the
	/// backup, so a second restore changes nothing. Shapes must not be added or removed between
	/// save and restore, because entries are matched by index.
	/// </summary>
	private void RestoreShapePlacements(Worksheet worksheet)
	{
		PlacementType[] placements = (PlacementType[])this.backupPlacements[worksheet.Index];
		if (placements != null)
		{
			for (int i = 0; i < placements.Length; i++)
			{
				worksheet.ciys[i].ceif(placements[i]);
			}
		}
		this.backupPlacements[worksheet.Index] = null;
	}

	/// <summary>
	/// True only when the page setup uses percent scaling and, if options are given, none of
	/// OnePagePerSheet, AllColumnsInOnePagePerSheet or OnlyArea is set. In those modes
	/// LimitColumnWidths leaves the columns unchanged.
	/// </summary>
	private static bool UsesPercentScale(PageSetup pageSetup, ImageOrPrintOptions options)
	{
		if (!pageSetup.IsPercentScale)
		{
			return false;
		}
		if (options == null)
		{
			return true;
		}
		return !options.OnePagePerSheet && !options.AllColumnsInOnePagePerSheet && !options.OnlyArea;
	}

	/// <summary>
	/// Returns the widest a column may be on the page: the printable width divided by the font
	/// scale times Zoom / 100, minus the row-heading width when headings are printed. Example:
	/// printable width 500, font scale 1, Zoom 50 gives scale 0.5, then 500 / 0.5 = 1000, minus a
	/// heading width of 30 gives 970. A negative printable width or height throws a PageSetup
	/// exception whose message includes the margin values.
	/// </summary>
	private static double GetMaxColumnWidth(Worksheet worksheet, CellArea area)
	{
		PageSetup pageSetup = worksheet.cjaf();
		double scale = PageScaling.GetFontScaleFactors(worksheet)[0];
		scale = scale * pageSetup.Zoom / 100d;
		double headingWidth = 0d;
		if (pageSetup.PrintHeadings)
		{
			// The heading width is measured for the area's last row number (EndRow + 1), which has
			// the most digits.
			SizeF size = SheetRenderUtils.MeasureRichTextSize(area.EndRow + 1, worksheet.cixw.cjgf());
			headingWidth = size.Width;
		}
		double paperWidth;
		double paperHeight;
		PageScaling.GetPaperDimensions(pageSetup, out paperWidth, out paperHeight);
		double width;
		double height;
		PageScaling.GetPrintableArea(worksheet, out width, out height, paperWidth, paperHeight);
		if (width < 0d)
		{
			throw new CellsException(ExceptionType.PageSetup, StringTable.xjd(-301174648) + pageSetup.LeftMarginInch.ToString() + StringTable.xjd(-301174570) + pageSetup.RightMarginInch.ToString());
		}
		if (height < 0d)
		{
			throw new CellsException(ExceptionType.PageSetup, StringTable.xjd(-301174729) + pageSetup.TopMarginInch.ToString() + StringTable.xjd(-301174658) + pageSetup.BottomMarginInch.ToString());
		}
		return width / scale - headingWidth;
	}

	/// <summary>
	/// Narrows each column in the cbnu range that is wider than GetMaxColumnWidth / 72, saving the
	/// original widths in backupColumns and the cap in backupColumnWidthInch, both keyed by sheet
	/// index. Once a backup exists, later calls only set the recorded columns back to the stored
	/// cap, without measuring again. The empty backup table is stored before the percent-scale and
	/// range checks, so a sheet needing no cap is also examined only once.
	/// </summary>
	private void LimitColumnWidths(Worksheet worksheet, ImageOrPrintOptions options)
	{
		Cells cells = worksheet.Cells;
		Hashtable backup = (Hashtable)this.backupColumns[worksheet.Index];
		if (backup != null)
		{
			foreach (object column in backup.Keys)
			{
				double width = (double)this.backupColumnWidthInch[worksheet.Index];
				cells.SetColumnWidthInch((int)column, width);
			}
			return;
		}
		Hashtable widths = new Hashtable();
		this.backupColumns[worksheet.Index] = widths;
		if (!UsesPercentScale(worksheet.cjaf(), options))
		{
			return;
		}
		Range range = cells.cbnu();
		if (range == null)
		{
			return;
		}
		CellArea area = range.chad();
		// Example: GetMaxColumnWidth 432 gives a cap of 6. A column of 7.5 is set to 6, with 7.5
		// saved for restoring, while a column of 5 is left alone.
		double maxWidth = GetMaxColumnWidth(worksheet, area) / 72d;
		this.backupColumnWidthInch[worksheet.Index] = maxWidth;
		for (int column = area.StartColumn; column <= area.EndColumn; column++)
		{
			double width = cells.GetColumnWidth(column, false, CellsUnitType.Inch);
			if (width > maxWidth)
			{
				widths[column] = width;
				cells.SetColumnWidthInch(column, maxWidth);
			}
		}
	}

	/// <summary>
	/// Writes the original widths back. The backup table stays in place, so a later
	/// LimitColumnWidths for this sheet caps the same columns again without re-measuring.
	/// </summary>
	private void RestoreColumnWidths(Worksheet worksheet)
	{
		Cells cells = worksheet.Cells;
		Hashtable widths = (Hashtable)this.backupColumns[worksheet.Index];
		if (widths != null && widths.Count > 0)
		{
			foreach (object column in widths.Keys)
			{
				cells.SetColumnWidthInch((int)column, (double)widths[column]);
			}
		}
	}

	/// <summary>
	/// Builds the page list for options.SheetSet. It prepares sheet items and the workbook, lays
	/// out all pages with PrintPageRenderer (given PageWriter's comment state, so PageWriter must
	/// be set), and wraps each CellContext in a ListHelper; all the pages share one FormatContext.
	/// The workbook is restored before returning, and the draw methods reapply the state later.
	/// </summary>
	internal void CollectPages(ImageOrPrintOptions options)
	{
		this.PrepareSheetItems(options.SheetSet);
		this.PrepareWorkbook(options);
		PrintPageRenderer preRenderingHelper = new PrintPageRenderer(this.book, this, options);
		preRenderingHelper.commentState = this.PageWriter.awej();
		preRenderingHelper.RenderAll();
		FormatContext formatContext = new FormatContext();
		formatContext.ahdt(this.book.Settings.GlobalizationSettings);
		TextWidthEstimator estimator = new TextWidthEstimator(this.book, true, true, true);
		formatContext.ahdt(estimator);
		this.pages = new ArrayList();
		int previousSheetIndex = -1;
		int pageNumber = 1;
		for (int i = 0; i < preRenderingHelper.pages.Count; i++)
		{
			CellContext pageInfo = (CellContext)preRenderingHelper.pages[i];
			Worksheet worksheet = this.book.Worksheets[pageInfo.bztv];
			// Numbering restarts at FirstPageNumber when a new sheet does not use automatic
			// numbering. Example: sheet A has 3 pages with automatic numbering and sheet B has
			// FirstPageNumber 10, so A's pages are 1 to 3 and B's start at 10; with automatic
			// numbering, B would start at 4.
			if (worksheet.Index != previousSheetIndex && !worksheet.cjaf().IsAutoFirstPageNumber)
			{
				pageNumber = worksheet.cjaf().FirstPageNumber;
			}
			ListHelper previewPage = new ListHelper(worksheet, pageInfo, pageNumber, preRenderingHelper.pages.Count, preRenderingHelper.pages, options, this, i, formatContext);
			pageNumber++;
			previousSheetIndex = worksheet.Index;
			this.pages.Add(previewPage);
		}
		// With no laid-out pages and OutputBlankPageWhenNothingToPrint set, one default-sized
		// blank page is added; otherwise the list stays empty.
		if (preRenderingHelper.pages.Count == 0 && options.OutputBlankPageWhenNothingToPrint)
		{
			ListHelper blankPage = this.BuildDefaultPage(options);
			this.pages.Add(blankPage);
		}
		this.RestoreWorkbook(true);
	}

	/// <summary>
	/// Single-sheet version of CollectPages. A hidden sheet with includeHidden false gets an empty
	/// sheet set, so layout yields no pages and only OutputBlankPageWhenNothingToPrint can add one.
	/// PrepareSheet runs with allSheets true, which also records and adjusts the other sheets'
	/// access state.
	/// </summary>
	internal void CollectSheetPages(Worksheet sheet, ImageOrPrintOptions options, bool includeHidden)
	{
		SheetSet single = new SheetSet(new int[] { sheet.Index });
		SheetSet none = new SheetSet(new int[0]);
		SheetSet sheetSet = sheet.IsVisible || includeHidden ? single : none;
		this.PrepareSheetItems(sheetSet);
		this.PrepareSheet(sheet, options, true);
		PrintPageRenderer preRenderingHelper = new PrintPageRenderer(this.book, this, options);
		preRenderingHelper.commentState = this.PageWriter.awej();
		preRenderingHelper.RenderSheetSet(sheetSet);
		FormatContext formatContext = new FormatContext();
		formatContext.ahdt(this.book.Settings.GlobalizationSettings);
		TextWidthEstimator estimator = new TextWidthEstimator(this.book, true, true, true);
		formatContext.ahdt(estimator);
		this.pages = new ArrayList();
		int previousSheetIndex = -1;
		int pageNumber = 1;
		for (int i = 0; i < preRenderingHelper.pages.Count; i++)
		{
			CellContext pageInfo = (CellContext)preRenderingHelper.pages[i];
			Worksheet worksheet = this.book.Worksheets[pageInfo.bztv];
			if (worksheet.Index != previousSheetIndex && !worksheet.cjaf().IsAutoFirstPageNumber)
			{
				pageNumber = worksheet.cjaf().FirstPageNumber;
			}
			ListHelper previewPage = new ListHelper(worksheet, pageInfo, pageNumber, preRenderingHelper.pages.Count, preRenderingHelper.pages, options, this, i, formatContext);
			pageNumber++;
			previousSheetIndex = worksheet.Index;
			this.pages.Add(previewPage);
		}
		if (preRenderingHelper.pages.Count == 0 && options.OutputBlankPageWhenNothingToPrint)
		{
			ListHelper blankPage = this.BuildDefaultPage(options);
			this.pages.Add(blankPage);
		}
		this.RestoreWorkbook(true);
	}

	/// <summary>
	/// Runs a gvi layout pass over all sheets in rendering state and returns its beux() result; no
	/// ListHelper pages are built.
	/// </summary>
	internal Counter ExportSheetsToDocument(ImageOrPrintOptions options)
	{
		this.PrepareWorkbook(options);
		gvi renderer = new gvi(this.book, this, options) { commentState = this.PageWriter.awej() };
		renderer.RenderAll();
		this.RestoreWorkbook(true);
		return renderer.beux();
	}

	/// <summary>
	/// Single-sheet version; a hidden sheet gets an empty sheet set, so the gvi pass covers no
	/// sheets.
	/// </summary>
	internal Counter ExportSheetToDocument(Worksheet sheet, ImageOrPrintOptions options)
	{
		SheetSet single = new SheetSet(new int[] { sheet.Index });
		SheetSet none = new SheetSet(new int[0]);
		SheetSet sheetSet = sheet.IsVisible ? single : none;
		this.PrepareSheet(sheet, options, true);
		gvi renderer = new gvi(this.book, this, options) { commentState = this.PageWriter.awej() };
		renderer.RenderSheetSet(sheetSet);
		this.RestoreWorkbook(true);
		return renderer.beux();
	}

	/// <summary>
	/// Normalises the options to PdfSaveOptions: null gets defaults, a PdfSaveOptions is used as
	/// given, and any other SaveOptions is copied into a new one with cdfm. pages is set to null
	/// after a successful save. Only CellsException is caught and reported here; other exceptions
	/// pass through unwrapped.
	/// </summary>
	internal void SaveAsPdf(Stream stream, SaveOptions options)
	{
		PdfSaveOptions saveOptions;
		if (options == null)
		{
			saveOptions = new PdfSaveOptions();
		}
		else if (options is PdfSaveOptions)
		{
			saveOptions = (PdfSaveOptions)options;
		}
		else
		{
			saveOptions = new PdfSaveOptions();
			saveOptions.cdfm(options);
		}
		try
		{
			this.SavePdf(stream, saveOptions);
			this.pages = null;
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		finally
		{
			this.RestoreWorkbook(true);
		}
	}

	/// <summary>
	/// Any options that are not XpsSaveOptions, including null, are copied via cdfm into a new
	/// XpsSaveOptions. A CellsException is reported and rethrown; other exceptions are reported and
	/// wrapped as FileFormat.
	/// </summary>
	internal void SaveAsXps(Stream stream, SaveOptions options)
	{
		XpsSaveOptions saveOptions;
		if (options is XpsSaveOptions)
		{
			saveOptions = (XpsSaveOptions)options;
		}
		else
		{
			saveOptions = new XpsSaveOptions();
			saveOptions.cdfm(options);
		}
		try
		{
			this.SavePaginated(stream, saveOptions);
			this.pages = null;
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			this.RestoreWorkbook(true);
		}
	}

	/// <summary>
	/// Same option normalisation and error handling as SaveAsXps, using PclSaveOptions.
	/// </summary>
	internal void SaveAsPcl(Stream stream, SaveOptions options)
	{
		PclSaveOptions saveOptions;
		if (options is PclSaveOptions)
		{
			saveOptions = (PclSaveOptions)options;
		}
		else
		{
			saveOptions = new PclSaveOptions();
			saveOptions.cdfm(options);
		}
		try
		{
			this.SavePaginated(stream, saveOptions);
			this.pages = null;
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			this.RestoreWorkbook(true);
		}
	}

	/// <summary>
	/// Before paginating, copies the workbook's author, title, subject and keywords into the cgce
	/// holder, sets two DateTime.Now values, and sets the application info from
	/// ApplicationInfo.belx().
	/// </summary>
	internal void SaveAsOfd(Stream stream, SaveOptions options)
	{
		OfdSaveOptions saveOptions;
		if (options is OfdSaveOptions)
		{
			saveOptions = (OfdSaveOptions)options;
		}
		else
		{
			saveOptions = new OfdSaveOptions();
			saveOptions.cdfm(options);
		}
		try
		{
			HolderContainer documentInfo = saveOptions.cgce;
			BuiltInDocumentPropertyCollection properties = this.book.BuiltInDocumentProperties;
			documentInfo.GetHolder().bgwk(properties.Author);
			documentInfo.GetHolder().bgwj(properties.Title);
			documentInfo.GetHolder().bgwl(properties.Subject);
			documentInfo.GetHolder().bgwn(properties.Keywords);
			documentInfo.GetHolder().bgwj(DateTime.Now);
			documentInfo.GetHolder().bgwk(DateTime.Now);
			documentInfo.GetHolder().bgwm(ApplicationInfo.belx());
			this.SavePaginated(stream, saveOptions);
			this.pages = null;
		}
		catch (CellsException exception)
		{
			ExceptionFormatter.ReportException(exception);
			throw;
		}
		catch (Exception e)
		{
			ExceptionFormatter.ReportException(e);
			throw new CellsException(ExceptionType.FileFormat, e.Message);
		}
		finally
		{
			this.RestoreWorkbook(true);
		}
	}

	/// <summary>
	/// Maps each hyperlink in the selected sheets to the Cell it points to, in hyperlinkTargets,
	/// which SavePdf hands to every page. Three sources are scanned per sheet: the sheet's ciyd
	/// hyperlinks, the matching collection in the hyperlinks array that SavePdf passes to its
	/// calculation step (flagged fromFormula), and shape hyperlinks, which pass no source sheet.
	/// Only sheets of type Worksheet in the sheet set are scanned.
	/// </summary>
	private void CollectHyperlinkTargets(SheetSet sheets)
	{
		Hashtable names = new Hashtable();
		foreach (Name name in this.book.Worksheets.cjcq)
		{
			names[name.Text] = name;
		}
		IndexList sheetIndexes = sheets.chgk(this.book.Worksheets);
		this.hyperlinkTargets = new Hashtable();
		for (int i = 0; i < this.book.Worksheets.Count; i++)
		{
			Worksheet worksheet = this.book.Worksheets[i];
			if (worksheet.Type == SheetType.Worksheet && sheetIndexes.lyb(i))
			{
				for (int j = 0; j < worksheet.ciyd.Count; j++)
				{
					Hyperlink hyperlink = worksheet.ciyd[j];
					this.ResolveHyperlinkTarget(names, hyperlink, worksheet, false);
				}
				if (this.hyperlinks != null)
				{
					HyperlinkCollection collection = this.hyperlinks[i];
					if (collection != null)
					{
						for (int k = 0; k < collection.Count; k++)
						{
							Hyperlink hyperlink = collection[k];
							this.ResolveHyperlinkTarget(names, hyperlink, worksheet, true);
						}
					}
				}
				if (worksheet.cjav())
				{
					foreach (Shape shape in worksheet.ciys)
					{
						Hyperlink shapeLink = shape.Hyperlink;
						if (shapeLink != null)
						{
							this.ResolveHyperlinkTarget(names, shapeLink, null, false);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Resolves one hyperlink address to a target Cell; hyperlinks already mapped, or with a null
	/// Address, are skipped. The lowercased address is split at its last '!' into a sheet name and
	/// a reference. A single valid cell reference on an existing sheet resolves directly. Anything
	/// else, including ranges and failures, falls through to a defined-name lookup, and the
	/// top-left cell of that name's first range becomes the target.
	/// </summary>
	private void ResolveHyperlinkTarget(Hashtable names, Hyperlink hyperlink, Worksheet sourceSheet, bool fromFormula)
	{
		if (this.hyperlinkTargets[hyperlink] != null)
		{
			return;
		}
		if (hyperlink.Address == null)
		{
			return;
		}
		string address = hyperlink.Address.ToLower();
		int sheetIndex = -1;
		string reference = address;
		// Example: "'q2'!b5" splits into "'q2'" and "b5", and the quotes are removed to give the
		// sheet name "q2". An address with no '!', or with '!' as its first character, keeps
		// sheetIndex -1 and goes straight to the name lookup.
		int position = address.LastIndexOf('!');
		if (position > 0)
		{
			string sheetName = reference.Substring(0, position);
			string cellName = reference = reference.Substring(position + 1);
			if (sheetName[0] == '\'')
			{
				// Removes the first and last characters, so a closing quote is assumed whenever
				// the name starts with one.
				sheetName = sheetName.Substring(1, sheetName.Length - 2);
			}
			Worksheet targetSheet = this.book.Worksheets[sheetName];
			if (targetSheet != null)
			{
				sheetIndex = targetSheet.Index;
			}
			if (!string.IsNullOrEmpty(cellName) && cellName.IndexOf(':') == -1 && targetSheet != null && SheetHelpers.IsValidCellAddress(cellName) && targetSheet != null)
			{
				// The empty catch turns any parse or lookup failure here into a fall-through to
				// the defined-name lookup below.
				try
				{
					cellName = cellName.Replace(StringTable.xjd(-301351161), string.Empty);
					int rowIndex;
					int columnIndex;
					CellsHelper.CellNameToIndex(cellName, out rowIndex, out columnIndex);
					Cell target = targetSheet.Cells.cbmz(rowIndex, columnIndex, false);
					this.hyperlinkTargets.Add(hyperlink, target);
					// With a source sheet, each cell of the hyperlink's Area is fetched row by
					// row, and for fromFormula hyperlinks each one is passed to hyperlink.cfpw.
					if (sourceSheet != null)
					{
						RowCollection rows = sourceSheet.Cells.Rows;
						CellArea area = hyperlink.Area;
						int endRow = area.EndRow;
						int startColumn = area.StartColumn;
						int endColumn = area.EndColumn;
						for (rowIndex = area.StartRow; rowIndex <= endRow; rowIndex++)
						{
							Row row = rows.chos(rowIndex, false, true, false);
							for (columnIndex = startColumn; columnIndex <= endColumn; columnIndex++)
							{
								Cell cell = row.choc(columnIndex);
								if (fromFormula)
								{
									hyperlink.cfpw(cell);
								}
							}
						}
					}
					return;
				}
				catch
				{
				}
			}
		}
		// cgam searches the defined names for reference, using the sheet index found above or -1.
		// A name with no ranges leaves the hyperlink unmapped.
		position = this.book.Worksheets.cjcq.cgam(reference, sheetIndex, true);
		if (position != -1)
		{
			Range[] ranges = this.book.Worksheets.cjcq[position].GetRanges();
			if (ranges == null || ranges.Length == 0)
			{
				return;
			}
			Range range = ranges[0];
			position = range.Worksheet.Index;
			Cell target = this.book.Worksheets[position].Cells.cbmz(range.FirstRow, range.FirstColumn, false);
			// The cell-reference branch may already have added this hyperlink before a later step
			// threw, and Hashtable.Add throws on a duplicate key.
			if (this.hyperlinkTargets[hyperlink] == null)
			{
				this.hyperlinkTargets.Add(hyperlink, target);
			}
		}
	}

	/// <summary>
	/// Writes the workbook as one PDF. In order, it runs an optional formula pass, fills document
	/// info and custom properties, creates the PDF writer and PageWriter, resolves hyperlink
	/// targets, prepares sheet items and the workbook, and registers bookmarks. It then sets up
	/// encryption, lays out all pages, streams them one at a time, writes links and bookmarks, and
	/// closes the writer. The caller restores the workbook.
	/// </summary>
	private void SavePdf(Stream stream, PdfSaveOptions pdfOptions)
	{
		// The formula pass runs when cirv.auxy() or cirv.cjpi is true, with the calculation chain
		// switched off during it. With CalculateFormula set, dynamic arrays are refreshed and a
		// full calculation runs; otherwise a non-recursive evaluation with ActionKind.Hyperlinks
		// visits worksheets from last to first.
		if (this.book.cirv.auxy() || this.book.cirv.cjpi)
		{
			this.hyperlinks = new HyperlinkCollection[this.rowCollections.Length];
			bool enableCalculationChain = this.book.cirt.ciuu.EnableCalculationChain;
			this.book.cirt.ciuu.EnableCalculationChain = false;
			CalculationOptions calculationOptions = new CalculationOptions();
			calculationOptions.cbjc = new gbx(this.hyperlinks);
			calculationOptions.RefreshDynamicArrayFormula = false;
			if (pdfOptions.CalculateFormula)
			{
				this.book.RefreshDynamicArrayFormulas(true);
				this.book.CalculateFormula(calculationOptions);
			}
			else
			{
				calculationOptions.Recursive = false;
				EvalContext3 evalContext = this.book.cirv.auxq(calculationOptions);
				ctc calcEngine = new ctc(this.hyperlinks, evalContext);
				calcEngine.lrt(ActionKind.Hyperlinks);
				for (int i = this.rowCollections.Length - 1; i > -1; i--)
				{
					Worksheet worksheet = this.book.Worksheets[i];
					if (worksheet.Type == SheetType.Worksheet)
					{
						calcEngine.lrt(worksheet);
						worksheet.Cells.cbmg.befe(calcEngine);
					}
				}
			}
			this.book.cirt.ciuu.EnableCalculationChain = enableCalculationChain;
		}
		PdfOptions pdfDocumentInfo = pdfOptions.cgge;
		BuiltInDocumentPropertyCollection builtInDocumentProperties = this.book.BuiltInDocumentProperties;
		pdfDocumentInfo.asdr(builtInDocumentProperties.Author);
		pdfDocumentInfo.asdq(builtInDocumentProperties.Title);
		pdfDocumentInfo.asdp(builtInDocumentProperties.Subject);
		pdfDocumentInfo.asee(builtInDocumentProperties.Keywords);
		pdfDocumentInfo.asds(builtInDocumentProperties.NameOfApplication);
		// The default style's font name selects one of three fixed strings through
		// ParseFontCodePage.
		pdfDocumentInfo.asdv(this.ParseFontCodePage(this.book.DefaultStyle.Font.Name));
		CompatibilityChecker checkFileFormatType = new CompatibilityChecker();
		// The built-in producer from ApplicationInfo.belx() is used when no Producer is set, or
		// when bit 1 of the bcoh result is set; otherwise the caller's Producer is kept.
		bool restricted = (checkFileFormatType.bcoh(this.book, 1, FileFormatType.Pdf) & 1) != 0;
		if (pdfOptions.Producer == null || restricted)
		{
			pdfDocumentInfo.asdt(ApplicationInfo.belx());
		}
		else
		{
			pdfDocumentInfo.asdt(pdfOptions.Producer);
		}
		// Custom document properties are copied only when asex() is non-zero, into a fresh table
		// keyed by property name.
		if (pdfDocumentInfo.asex() != 0 && this.book.Worksheets.CustomDocumentProperties != null)
		{
			pdfDocumentInfo.asdp(new Hashtable());
			foreach (DocumentProperty documentProperty in this.book.Worksheets.CustomDocumentProperties)
			{
				pdfDocumentInfo.asez()[documentProperty.Name] = documentProperty.cguw();
			}
		}
		fsx pdfStreamWriter = new fsx(stream);
		ImageOrPrintOptions options = pdfOptions.cgfa;
		options.chbk = SaveFormat.Pdf;
		options.WarningCallback = pdfOptions.WarningCallback;
		FontFormatting builder = new FontFormatting(options.chdq(this.book.Worksheets.cjgf().Name), pdfStreamWriter, pdfDocumentInfo);
		builder.bsng(options.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer);
		this.PageWriter = new feh(builder);
		this.PageWriter.awej(options.PageIndex);
		this.CollectHyperlinkTargets(options.SheetSet);
		this.PrepareSheetItems(options.SheetSet);
		this.PrepareWorkbook(options);
		// Each bookmark entry in the tree is registered in bookmarkEntries before any page is
		// drawn, and pages receive that table as abvg.
		this.CollectBookMarks(pdfDocumentInfo.asdy());
		if (pdfDocumentInfo.asem() != null)
		{
			pdfDocumentInfo.asdp(new PdfEncryptionHandler(builder.adqr(), pdfDocumentInfo.asem()));
			pdfDocumentInfo.asel().kyg();
		}
		PrintPageRenderer preRenderingHelper = new PrintPageRenderer(this.book, this, options);
		preRenderingHelper.commentState = this.PageWriter.awej();
		preRenderingHelper.RenderAll();
		FormatContext formatContext = new FormatContext();
		formatContext.ahdt(this.book.Settings.GlobalizationSettings);
		TextWidthEstimator estimator = new TextWidthEstimator(this.book, true, true, true);
		formatContext.ahdt(estimator);
		int previousSheetIndex = -1;
		int previousPart = -1;
		int pageNumber = 1;
		int count = preRenderingHelper.pages.Count;
		CellContext pageInfo = null;
		// pageInfo, the CellContext at PageIndex, is set only when PageIndex is above 0 and below
		// count. Pages whose bztv is lower than that page's are then skipped unless
		// hasEarlierSheets is set; pages with an equal or higher bztv still go through the loop.
		if (options.PageIndex > 0 && options.PageIndex < count)
		{
			pageInfo = (CellContext)preRenderingHelper.pages[options.PageIndex];
		}
		for (int j = 0; j < count; j++)
		{
			if (j - options.PageIndex >= options.PageCount)
			{
				break;
			}
			CellContext pageInfo2 = (CellContext)preRenderingHelper.pages[j];
			if (pageInfo == null || pageInfo2.bztv >= pageInfo.bztv || preRenderingHelper.hasEarlierSheets)
			{
				// A declined page makes awej(j + 1) advance the writer's index. After the page,
				// the index is set back to PageIndex when awem() exceeds it.
				if (options.PageSavingCallback != null && j >= options.PageIndex)
				{
					PageStartSavingArgs pageStartSavingArgs = new PageStartSavingArgs(j, count);
					options.PageSavingCallback.PageStartSaving(pageStartSavingArgs);
					if (!pageStartSavingArgs.IsToOutput)
					{
						this.PageWriter.awej(j + 1);
					}
				}
				// awek is called before a page from a new sheet, and also within one sheet when
				// bztw changes and both the old and new values are not -1.
				if (pageInfo2.bztv != previousSheetIndex && previousSheetIndex != -1)
				{
					this.PageWriter.awek();
				}
				if (pageInfo2.bztv == previousSheetIndex && previousPart != -1 && pageInfo2.bztw != -1 && pageInfo2.bztw != previousPart)
				{
					this.PageWriter.awek();
				}
				if (j % 200 == 0 && j != 0)
				{
					long totalMemory = GC.GetTotalMemory(false);
					if (totalMemory - this.memorySize > 100000000L)
					{
						this.memorySize = totalMemory;
						GC.Collect();
						GC.WaitForPendingFinalizers();
					}
				}
				Worksheet worksheet2 = this.book.Worksheets[pageInfo2.bztv];
				if (pageInfo2.bztv != previousSheetIndex && !worksheet2.cjaf().IsAutoFirstPageNumber)
				{
					pageNumber = worksheet2.cjaf().FirstPageNumber;
				}
				ListHelper previewPage = new ListHelper(worksheet2, pageInfo2, pageNumber, preRenderingHelper.pages.Count, preRenderingHelper.pages, options, this, j, formatContext);
				pageNumber++;
				// Every page shares the session-wide link and bookmark tables, so entries added
				// while pages are drawn are visible to WriteLinks and WriteBookMarks at the end.
				previewPage.abvc = this.hyperlinkTargets;
				previewPage.abvg = this.bookmarkEntries;
				previewPage.abvf = this.linkCells;
				previewPage.abve = this.linkPositions;
				previewPage.abvd = this.linkElements;
				this.PageWriter.awej(previewPage);
				previousSheetIndex = pageInfo2.bztv;
				previousPart = pageInfo2.bztw;
				// Flushing after each page pushes output to the stream as pages are produced.
				pdfStreamWriter.Flush();
				// A true result from book.cisg.aocx() returns at once, skipping links, bookmarks,
				// awel and closing the writer.
				if (this.book.cisg.aocx())
				{
					return;
				}
				if (options.PageSavingCallback != null && j >= options.PageIndex)
				{
					if (this.PageWriter.awem() > options.PageIndex)
					{
						this.PageWriter.awej(options.PageIndex);
					}
					PageEndSavingArgs pageEndSavingArgs = new PageEndSavingArgs(j, count);
					options.PageSavingCallback.PageEndSaving(pageEndSavingArgs);
					if (!pageEndSavingArgs.HasMorePages)
					{
						break;
					}
				}
			}
		}
		// With no laid-out pages, the save fails with InvalidData unless
		// OutputBlankPageWhenNothingToPrint is set, in which case one default page is written.
		if (preRenderingHelper.pages.Count == 0)
		{
			if (!options.OutputBlankPageWhenNothingToPrint)
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301172743));
			}
			ListHelper sourcePage = this.BuildDefaultPage(options);
			this.PageWriter.awej(sourcePage);
		}
		// Links and bookmarks are written after the page loop, once every page has gone through
		// PageWriter.
		this.WriteLinks();
		this.WriteBookMarks(pdfDocumentInfo);
		this.PageWriter.awel();
		pdfStreamWriter.Flush();
		pdfStreamWriter.Close();
		this.PageWriter = null;
	}

	/// <summary>
	/// Shared page loop for XPS, PCL and OFD, with the writer chosen by SaveFormat. Page selection,
	/// callbacks, sheet-change calls and memory checks follow the same rules as SavePdf, but there
	/// are no links, bookmarks, formula pass or per-page flushing. Any other SaveFormat throws
	/// InvalidData before anything is written.
	/// </summary>
	private void SavePaginated(Stream stream, PaginatedSaveOptions options)
	{
		ImageOrPrintOptions renderingOptions = options.cgfa;
		renderingOptions.WarningCallback = options.WarningCallback;
		AbstractTextRenderer textRenderer = renderingOptions.chdq(this.book.Worksheets.cjgf().Name);
		ShapeVisitor builder;
		switch (options.SaveFormat)
		{
		case SaveFormat.Xps:
			builder = new XpsWriter(textRenderer, stream);
			break;
		case SaveFormat.Pcl:
			builder = new MetafileRenderer2(textRenderer, stream, ((PclSaveOptions)options).cgga);
			break;
		case SaveFormat.Ofd:
			builder = new agt(textRenderer, stream, ((OfdSaveOptions)options).cgce);
			break;
		default:
			throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301172783));
		}
		builder.bsng(renderingOptions.EmfRenderSetting == EmfRenderSetting.EmfPlusPrefer);
		this.PageWriter = new feh(builder);
		this.PageWriter.awej(renderingOptions.PageIndex);
		IndexList sheetIndexes = renderingOptions.SheetSet.chgk(this.book.Worksheets);
		// The same item preparation as PrepareSheetItems: sheets in the set where cizy() is true
		// call cgqz() on each cixz item whose cgqj is false.
		for (int i = 0; i < this.rowCollections.Length; i++)
		{
			Worksheet worksheet = this.book.Worksheets[i];
			if (sheetIndexes.lyb(worksheet.Index) && worksheet.cizy())
			{
				for (int k = 0; k < worksheet.cixz.Count; k++)
				{
					if (!worksheet.cixz[k].cgqj)
					{
						worksheet.cixz[k].cgqz();
					}
				}
			}
		}
		this.PrepareWorkbook(renderingOptions);
		PrintPageRenderer preRenderingHelper = new PrintPageRenderer(this.book, this, renderingOptions);
		preRenderingHelper.commentState = this.PageWriter.awej();
		preRenderingHelper.RenderAll();
		FormatContext formatContext = new FormatContext();
		formatContext.ahdt(this.book.Settings.GlobalizationSettings);
		TextWidthEstimator estimator = new TextWidthEstimator(this.book, true, true, true);
		formatContext.ahdt(estimator);
		int previousSheetIndex = -1;
		int previousPart = -1;
		int pageNumber = 1;
		int count = preRenderingHelper.pages.Count;
		CellContext pageInfo = null;
		if (renderingOptions.PageIndex > 0 && renderingOptions.PageIndex < count)
		{
			pageInfo = (CellContext)preRenderingHelper.pages[renderingOptions.PageIndex];
		}
		for (int j = 0; j < count; j++)
		{
			if (j - renderingOptions.PageIndex >= renderingOptions.PageCount)
			{
				break;
			}
			CellContext pageInfo2 = (CellContext)preRenderingHelper.pages[j];
			if (pageInfo == null || pageInfo2.bztv >= pageInfo.bztv || preRenderingHelper.hasEarlierSheets)
			{
				if (renderingOptions.PageSavingCallback != null && j >= renderingOptions.PageIndex)
				{
					PageStartSavingArgs pageStartSavingArgs = new PageStartSavingArgs(j, count);
					renderingOptions.PageSavingCallback.PageStartSaving(pageStartSavingArgs);
					if (!pageStartSavingArgs.IsToOutput)
					{
						this.PageWriter.awej(j + 1);
					}
				}
				if (pageInfo2.bztv != previousSheetIndex && previousSheetIndex != -1)
				{
					this.PageWriter.awek();
				}
				if (pageInfo2.bztv == previousSheetIndex && previousPart != -1 && pageInfo2.bztw != -1 && pageInfo2.bztw != previousPart)
				{
					this.PageWriter.awek();
				}
				if (j % 200 == 0 && j != 0)
				{
					long totalMemory = GC.GetTotalMemory(false);
					if (totalMemory - this.memorySize > 100000000L)
					{
						this.memorySize = totalMemory;
						GC.Collect();
						GC.WaitForPendingFinalizers();
					}
				}
				Worksheet worksheet2 = this.book.Worksheets[pageInfo2.bztv];
				if (pageInfo2.bztv != previousSheetIndex && !worksheet2.cjaf().IsAutoFirstPageNumber)
				{
					pageNumber = worksheet2.cjaf().FirstPageNumber;
				}
				ListHelper previewPage = new ListHelper(worksheet2, pageInfo2, pageNumber, preRenderingHelper.pages.Count, preRenderingHelper.pages, renderingOptions, this, j, formatContext);
				pageNumber++;
				this.PageWriter.awej(previewPage);
				previousSheetIndex = pageInfo2.bztv;
				previousPart = pageInfo2.bztw;
				if (this.book.cisg.aocx())
				{
					return;
				}
				if (renderingOptions.PageSavingCallback != null && j >= renderingOptions.PageIndex)
				{
					if (this.PageWriter.awem() > renderingOptions.PageIndex)
					{
						this.PageWriter.awej(renderingOptions.PageIndex);
					}
					PageEndSavingArgs pageEndSavingArgs = new PageEndSavingArgs(j, count);
					renderingOptions.PageSavingCallback.PageEndSaving(pageEndSavingArgs);
					if (!pageEndSavingArgs.HasMorePages)
					{
						break;
					}
				}
			}
		}
		if (preRenderingHelper.pages.Count == 0)
		{
			if (!renderingOptions.OutputBlankPageWhenNothingToPrint)
			{
				throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301172743));
			}
			ListHelper sourcePage = this.BuildDefaultPage(renderingOptions);
			this.PageWriter.awej(sourcePage);
		}
		this.PageWriter.awel();
		this.PageWriter = null;
	}

	/// <summary>
	/// Creates a blank page with a fixed default width and height, replaced by the first
	/// worksheet's paper dimensions when the workbook has at least one sheet.
	/// </summary>
	private ListHelper BuildDefaultPage(ImageOrPrintOptions options)
	{
		double width = 8.267716535433072;
		double height = 11.692913385826772;
		if (this.book != null && this.book.Worksheets.Count > 0)
		{
			PageScaling.GetPaperDimensions(this.book.Worksheets[0].cjaf(), out width, out height);
		}
		return ListHelper.abwg(width, height, options, this);
	}

	/// <summary>
	/// Runs only when PageWriter wraps a FontFormatting. For each linked cell with a non-empty
	/// position string of the form page_x_y, it renames the matching link annotations and the
	/// TextElement to that string, and registers a destination at that page and point if none
	/// exists yet. Example: "3_72.5_400" gives page index 3 at (72.5, 400).
	/// </summary>
	private void WriteLinks()
	{
		if (this.PageWriter.awej() is FontFormatting && this.linkCells != null && this.linkCells.Count > 0)
		{
			PdfWriter pdfWriter = ((FontFormatting)this.PageWriter.awej()).adqr();
			foreach (object obj in this.linkCells.Keys)
			{
				Cell cell = (Cell)this.linkCells[obj];
				string str = (string)this.linkPositions[cell];
				if (str != null && str.Length > 0)
				{
					string[] array = str.Split(new char[]
					{
						'_'
					});
					int pageIndex = int.Parse(array[0]);
					float x = float.Parse(array[1]);
					float y = float.Parse(array[2]);
					TextElement element = (TextElement)this.linkElements[obj];
					foreach (DrawableNode node in pdfWriter.GetResources().beae)
					{
						if (node.Kind() == 0)
						{
							LinkElement link = (LinkElement)node;
							// A link matches when its identifier equals the element's current
							// identifier, which is read before the element itself is renamed
							// below.
							if (link.GetIdentifier() == element.aqwf())
							{
								link.SetIdentifier((string)this.linkPositions[cell]);
							}
						}
					}
					element.aqwd((string)this.linkPositions[cell]);
					// A destination is added only when none exists for the new identifier, so two
					// cells with the same position string share the first entry.
					if (pdfWriter.GetResources().beaf[element.aqwf()] == null)
					{
						pdfWriter.GetResources().beaf[element.aqwf()] = new PositionedInfo(pageIndex, new PointF(x, y), pdfWriter.GetContext());
					}
				}
			}
		}
	}

	/// <summary>
	/// Starts bookmark output at level 0 from the root entry, if there is one.
	/// </summary>
	private void WriteBookMarks(PdfOptions docInfo)
	{
		if (docInfo.asdy() == null)
		{
			return;
		}
		this.CreateBookMarks(docInfo.asdy(), 0);
	}

	/// <summary>
	/// Walks the bookmark tree depth-first, adding each entry as a key with a null value.
	/// </summary>
	private void CollectBookMarks(PdfBookmarkEntry root)
	{
		if (root == null)
		{
			return;
		}
		this.bookmarkEntries[root] = null;
		if (root != null && root.SubEntry != null && root.SubEntry.Count > 0)
		{
			foreach (PdfBookmarkEntry root2 in root.SubEntry)
			{
				this.CollectBookMarks(root2);
			}
		}
	}

	/// <summary>
	/// Writes one outline item per titled entry, depth-first. An entry with empty text writes
	/// nothing, and its children take its own level, because level is decremented and then
	/// incremented back. Example: an untitled root at level 0 with children A and B puts both at
	/// level 0, and a child of A at level 1. A titled entry whose chep() is false is skipped
	/// together with its whole subtree.
	/// </summary>
	private void CreateBookMarks(PdfBookmarkEntry be, int level)
	{
		if (be != null)
		{
			if (string.IsNullOrEmpty(be.Text))
			{
				level--;
			}
			else
			{
				if (!be.chep())
				{
					return;
				}
				PdfWriter pdfWriter = ((FontFormatting)this.PageWriter.awej()).adqr();
				PositionedInfo destination = new PositionedInfo(be.chem, be.chen, pdfWriter.GetContext());
				// Without a DestinationName, the item points straight at (chem, chen). With one,
				// the item uses a named action, and the name is registered to that position.
				if (string.IsNullOrEmpty(be.DestinationName))
				{
					pdfWriter.GetImageRegistry().ygr(be.Text, level, destination, be.IsOpen);
				}
				else
				{
					kdl action = new kdl(pdfWriter.GetContext(), be.DestinationName);
					pdfWriter.GetImageRegistry().ygr(be.Text, level, action, be.IsOpen);
					pdfWriter.GetFontRegistry().acwh().bodl(be.DestinationName, destination);
				}
			}
			if (be.SubEntry != null && be.SubEntry.Count > 0)
			{
				level++;
				foreach (PdfBookmarkEntry be2 in be.SubEntry)
				{
					this.CreateBookMarks(be2, level);
				}
			}
		}
	}

	/// <summary>
	/// Tests the font name with aepm and then aepn; the first match picks its string, and the third
	/// string is the fallback.
	/// </summary>
	private string ParseFontCodePage(string name)
	{
		if (FormatIndexHelper.aepm(name))
		{
			return StringTable.xjd(-301409069);
		}
		if (FormatIndexHelper.aepn(name))
		{
			return StringTable.xjd(-301412165);
		}
		return StringTable.xjd(-301368362);
	}

	/// <summary>
	/// For sheets in the set where cizy() is true, calls cgqz() on each cixz item whose cgqj flag
	/// is false.
	/// </summary>
	private void PrepareSheetItems(SheetSet sheets)
	{
		IndexList sheetIndexes = sheets.chgk(this.book.Worksheets);
		foreach (Worksheet worksheet in this.book.Worksheets)
		{
			if (sheetIndexes.lyb(worksheet.Index) && worksheet.cizy())
			{
				for (int i = 0; i < worksheet.cixz.Count; i++)
				{
					if (!worksheet.cixz[i].cgqj)
					{
						worksheet.cixz[i].cgqz();
					}
				}
			}
		}
	}

	/// <summary>
	/// Reapplies the complement of the saved workbook-level options with flag true, as
	/// RestoreWorkbook(true) does, without touching sheets, columns or shapes.
	/// </summary>
	public void ResetAccessOptions()
	{
		this.book.cirv.auxq(~this.cacheOptions[this.rowCollections.Length], true);
	}

	[FieldFlag]
	private Workbook book;

	/// <summary>
	/// CheckExcelRestriction as it was at construction; every prepare step sets the setting to
	/// false, and RestoreWorkbook writes this value back.
	/// </summary>
	private bool chkBlack;

	/// <summary>
	/// Maps each Hyperlink to its target Cell; built by CollectHyperlinkTargets and null until
	/// then.
	/// </summary>
	private Hashtable hyperlinkTargets;

	/// <summary>
	/// Uses the same keys as linkCells, each mapped to the TextElement whose identifier WriteLinks
	/// rewrites.
	/// </summary>
	private Hashtable linkElements;

	/// <summary>
	/// Maps each Cell to a position string of page index, x and y joined by '_', which WriteLinks
	/// parses.
	/// </summary>
	private Hashtable linkPositions;

	/// <summary>
	/// Maps each key to a Cell; WriteLinks iterates these keys and uses the same key to look up
	/// linkElements.
	/// </summary>
	private Hashtable linkCells;

	/// <summary>
	/// Every bookmark entry of the current PDF, stored as a key with a null value.
	/// </summary>
	private Hashtable bookmarkEntries;

	/// <summary>
	/// Drawing target for every render method. SavePdf and SavePaginated create it and set it back
	/// to null when done, so the image and print paths need it assigned beforehand.
	/// </summary>
	internal feh PageWriter;

	/// <summary>
	/// ListHelper pages from the last collection; the save methods set it to null after a
	/// successful save.
	/// </summary>
	internal ArrayList pages;

	/// <summary>
	/// Saved chom row collection for each worksheet; its length is the sheet count used by every
	/// per-sheet loop.
	/// </summary>
	private RowCollection3[] rowCollections;

	private IScaler[] activeRanges;

	private CellFormatBuffer[] columnBuffers;

	/// <summary>
	/// Non-null only for sheets that went through PrepareSheet; this decides which sheets get their
	/// accessor, column buffer and active range swapped in and out.
	/// </summary>
	private Accessor[] accessors;

	/// <summary>
	/// Per-sheet access options saved before the rendering flags were added, plus a final extra
	/// slot for the workbook-level options; RestoreWorkbook removes the complement of each.
	/// </summary>
	private AccessCacheOptions[] cacheOptions;

	/// <summary>
	/// Per-sheet tables that PrepareSheet creates when cjaa() is true; null for other sheets.
	/// </summary>
	internal Hashtable[] drawingXfsCaches;

	internal bool OutputStarted;

	/// <summary>
	/// RenderOptions keyed by sheet index, read by RenderPageWithMetadata for its two akdi values.
	/// </summary>
	internal Hashtable sheetRenderOptions;

	/// <summary>
	/// One hyperlink collection slot per worksheet, created by SavePdf for its formula pass and
	/// read by CollectHyperlinkTargets; null when no pass has run.
	/// </summary>
	internal HyperlinkCollection[] hyperlinks;

	internal Hashtable hyperlinkZCache = new Hashtable();

	internal readonly Hashtable sharedCache = new Hashtable();

	internal readonly Hashtable ItemIndex = new Hashtable();

	/// <summary>
	/// Managed-memory level in bytes at the last forced collection during a paginated save.
	/// </summary>
	private long memorySize = 100000000L;

	/// <summary>
	/// Sheet index to the PlacementType array saved by SaveShapePlacements; the entry is cleared on
	/// restore.
	/// </summary>
	private Hashtable backupPlacements = new Hashtable();

	/// <summary>
	/// Sheet index to a table of column index and original width in inches; the table stays after
	/// restore so capping can be reapplied.
	/// </summary>
	private Hashtable backupColumns = new Hashtable();

	/// <summary>
	/// Sheet index to the column-width cap in inches computed by LimitColumnWidths.
	/// </summary>
	private Hashtable backupColumnWidthInch = new Hashtable();
}
