/*
 * Exports a diagram to PDF, raster images (including multi-frame TIFF and EMF), XPS, XAML, plain
 * text, HTML, SVG and SWF. Most Save methods first check options.PageIndex against the page count
 * and build a DiagramPageRenderer from their options. They then turn each selected page into a
 * PageSetup with RenderPage, RenderPageByIndex or RenderEnlargedPage, add headers and footers, and
 * pass the PageSetup to a format-specific writer. Multi-page formats start at options.PageIndex,
 * take at most options.PageCount pages, and drop background pages when SaveForegroundPagesOnly is
 * set. Raster and HTML output share RenderBitmap, and several paths change page state around a
 * render and reset it afterwards, so call order matters.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Diagram;
using Aspose.Diagram.Saving;

/// <summary>
/// A set of static export routines with no fields, so nothing carries over between calls. Each
/// method takes the diagram and its options as parameters and builds its own renderer.
/// </summary>
internal sealed class DiagramSaver
{
  /// <summary>
  /// Renders the selected pages into a PDF held in a MemoryStream and copies the finished bytes to
  /// the caller's stream only after the writer has completed. A failure part way through therefore
  /// writes nothing to the output stream. The caller's stream is neither closed nor rewound.
  /// </summary>
  public static void SavePdf(Stream stream, PdfSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    // An empty diagram is rejected before the page range is checked.
    if (diagram.Pages.Count == 0)
    {
      DiagramErrors.ThrowDiagramError(StringTable.GetString2(-231291833));
    }
    // PageIndex is zero-based, so with 3 pages an index of 3 or more raises an error whose message
    // embeds the index.
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(new StringBuilder().Append(StringTable.GetString2(-231291842)).Append(options.PageIndex).Append(StringTable.GetString2(-231291899)).ToString());
    }
    MemoryStream memoryStream = new MemoryStream();
    try
    {
      DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, options);
      // The writer gets its encryption, signing, compliance and compression settings up front from
      // CreateSaveContext, so those options must be set before SavePdf is called.
      PdfWriter pdfWriter = new PdfWriter(memoryStream, CreateSaveContext(diagram, options));
      PageSetup pageSetup = null;
      // The save format is set on the renderer, and adjn is called on the diagram twice, all
      // before the page loop, so every page is rendered after these calls.
      renderer.SetSaveFormat(Aspose.Diagram.SaveFileFormat.Pdf);
      diagram.adjn(Aspose.Diagram.FileFormatType.Pdf);
      diagram.adjn(1);
      // i counts pages relative to PageIndex, and the absolute page is i + PageIndex. With 10
      // pages, PageIndex 3 and PageCount 4 the loop visits pages 3 to 6. With a PageCount larger
      // than what remains it stops at page 9.
      for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
      {
        // The start and end callbacks fire only when the relative counter i is at least PageIndex.
        // They receive i, not the absolute index, together with the total page count. With
        // PageIndex 0 every visited page raises them.
        if (options.PageSavingCallback != null && i >= options.PageIndex)
        {
          Aspose.Diagram.Saving.PageStartSavingArgs pageStartSavingArgs = new Aspose.Diagram.Saving.PageStartSavingArgs(i, diagram.Pages.Count);
          options.PageSavingCallback.PageStartSaving(pageStartSavingArgs);
        }
        Aspose.Diagram.Page page = diagram.Pages[i + options.PageIndex];
        // A hidden page is skipped unless ExportHiddenPage is set. A skipped page raises no end
        // callback, so HasMorePages cannot stop the loop on it.
        if (options.ExportHiddenPage || page.PageSheet.PageProps.UIVisibility.Value != Aspose.Diagram.UIVisibilityValue.Hidden)
        {
          // Background pages are dropped only when SaveForegroundPagesOnly is set and the diagram
          // has more than one page. A single-page diagram is written even if its only page is a
          // background page.
          if (diagram.Pages.Count <= 1 || page.Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly)
          {
            // A page printed on one sheet (1 x 1 tiles) is rendered by absolute index and produces
            // exactly one PDF page.
            if (page.PageSheet.PrintProps.PagesX.Value == 1 && page.PageSheet.PrintProps.PagesY.Value == 1)
            {
              pageSetup = renderer.RenderPageByIndex(i + options.PageIndex);
              renderer.DrawHeaderFooter(pageSetup);
              // Each sgo call with a PageSetup is made once per output page. The parameterless sgo
              // after the loop comes last.
              pdfWriter.sgo(pageSetup);
            }
            else if (options.SplitMultiPages && (page.PageSheet.PrintProps.PagesX.Value > 1 || page.PageSheet.PrintProps.PagesY.Value > 1))
            {
              // aenx is set to true before any tile is rendered and reset to false after both tile
              // loops.
              page.aenx(options.SplitMultiPages);
              // Rows are emitted first: aeoe is set to -1 and aeoh steps through each row index,
              // giving one PDF page per row.
              if (page.PageSheet.PrintProps.PagesY.Value > 1)
              {
                page.aeoe(-1);
                for (int row = 0; row < page.PageSheet.PrintProps.PagesY.Value; row++)
                {
                  page.aeoh(row);
                  pageSetup = renderer.RenderPage(page);
                  renderer.DrawHeaderFooter(pageSetup);
                  pdfWriter.sgo(pageSetup);
                }
              }

              // Columns follow with the roles swapped: aeoh is set to -1 and aeoe steps through
              // each column. For PagesY 2 and PagesX 3 this writes 2 + 3 = 5 PDF pages, not 6.
              if (page.PageSheet.PrintProps.PagesX.Value > 1)
              {
                page.aeoh(-1);
                for (int column = 0; column < page.PageSheet.PrintProps.PagesX.Value; column++)
                {
                  page.aeoe(column);
                  pageSetup = renderer.RenderPage(page);
                  renderer.DrawHeaderFooter(pageSetup);
                  pdfWriter.sgo(pageSetup);
                }
              }

              page.aenx(false);
            }
            else
            {
              // EnlargePage switches to RenderEnlargedPage, which fits the page to its shapes for
              // this render and then puts back the page's width and height.
              if (!options.EnlargePage)
              {
                pageSetup = renderer.RenderPage(page);
              }
              else
              {
                pageSetup = RenderEnlargedPage(renderer, page);
              }

              renderer.DrawHeaderFooter(pageSetup);
              pdfWriter.sgo(pageSetup);
            }
            // When the end callback sets HasMorePages to false, the export stops after the current
            // page. Pages already passed to the writer stay in the document.
            if (options.PageSavingCallback != null && i >= options.PageIndex)
            {
              Aspose.Diagram.Saving.PageEndSavingArgs pageEndSavingArgs = new Aspose.Diagram.Saving.PageEndSavingArgs(i, diagram.Pages.Count);
              options.PageSavingCallback.PageEndSaving(pageEndSavingArgs);
              if (!pageEndSavingArgs.HasMorePages)
              {
                break;
              }
            }
          }
        }
      }
      // Named destinations and bookmarks are added after every page has been passed to the writer
      // and before the parameterless sgo call.
      UpdateNamedDestinations(pdfWriter, diagram);
      WriteBookmarks(pdfWriter, options);
      pdfWriter.sgo();
      // The complete PDF is copied to the caller's stream in one write, starting at that stream's
      // current position.
      stream.Write(memoryStream.ToArray(), 0, memoryStream.ToArray().Length);
    }
    finally
    {
      if (memoryStream != null)
      {
        memoryStream.Dispose();
      }
    }
  }

  /// <summary>
  /// Bookmarks are written only when options.Bookmark is set, and the root entry starts at level 0.
  /// </summary>
  private static void WriteBookmarks(PdfWriter writer, PdfSaveOptions options)
  {
    if (options.Bookmark != null)
    {
      WriteBookmarkEntry(writer, options.Bookmark, 0);
    }
  }

  /// <summary>
  /// Walks the bookmark tree depth first. Each titled entry with a destination is added at the
  /// current level, and its sub-entries are added one level deeper.
  /// </summary>
  private static void WriteBookmarkEntry(PdfWriter writer, Aspose.Diagram.Saving.PdfBookmarkEntry entry, int level)
  {
    if (entry != null)
    {
      // An entry without text adds no bookmark, and its level is lowered by one. After the
      // increment below, its children land on the entry's own level. For an untitled root at level
      // 0, the children become level 0 bookmarks.
      if (string.IsNullOrEmpty(entry.Text))
      {
        level--;
      }
      else
      {
        // A titled entry without a destination returns here, so none of its sub-entries are
        // written either.
        if (!entry.HasDestination())
        {
          return;
        }

        PdfDocument document = writer.sgp();
        // The destination combines the entry's page index and point with the object returned by
        // document.aatg().
        IndexedPoint destination = new IndexedPoint(entry.destinationPageIndex, entry.destinationPoint, document.aatg());
        // Entries that carry an action name are not added through kfr, but their sub-entries are
        // still processed below.
        if (string.IsNullOrEmpty(entry.GetActionName()))
        {
          document.aato().kfr(entry.Text, level, destination, entry.IsOpen);
        }
      }

      // level is raised once before the loop, so all siblings share the same level.
      if (entry.SubEntry != null && entry.SubEntry.Count > 0)
      {
        level++;
        foreach (Aspose.Diagram.Saving.PdfBookmarkEntry subEntry in entry.SubEntry)
        {
          WriteBookmarkEntry(writer, subEntry, level);
        }
      }
    }
  }

  /// <summary>
  /// Re-points named destinations to pages whose Name or NameU equals the text after the first
  /// underscore in the destination name.
  /// </summary>
  private static void UpdateNamedDestinations(PdfWriter writer, Aspose.Diagram.Diagram diagram)
  {
    PdfDocument document = writer.sgp();
    foreach (NamedReferenceElement element in document.aatn().xyg)
    {
      foreach (Aspose.Diagram.Page page in diagram.Pages)
      {
        string name = element.GetName();
        char[] separator = new char[]
        {
        '_'
        };
        // Only the text between the first and second underscore is compared. For the name
        // a_Page1_x that is Page1, and a name with no underscore is ignored.
        string[] parts = name.Split(separator);
        if (parts.Length > 1)
        {
          string pageName = parts[1];
          // The destination is moved only when the value from document.aatg().sxl().uja() is
          // larger than the page's aeos() value. That value is then lowered to aeos(), so later
          // matches can only move it further down.
          if (element.GetName().Length > 1 && (pageName == page.Name || pageName == page.NameU) && document.aatg().sxl().uja() > page.aeos())
          {
            document.aatg().sxl().uja(page.aeos());
            // The entry is replaced under the same name, using the origin (0, 0) converted by
            // sxt().wmh and the page's aeos() value.
            document.aatn().xyh[element.GetName()] = new IndexedPoint(page.aeos(), document.aatg().sxt().wmh(new System.Drawing.PointF(0f, 0f)), document.aatg());
          }
        }
      }
    }
  }

  /// <summary>
  /// Saves the single page at options.PageIndex as an image. TIFF is handed to SaveTiffPages, which
  /// can write several pages as frames.
  /// </summary>
  public static void SaveImage(Stream stream, Aspose.Diagram.Saving.ImageSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }

    Aspose.Diagram.Page page = diagram.Pages[options.PageIndex];
    PageSetup pageSetup = null;
    // adjn runs before the hidden-page check, so it is called even when nothing is written.
    diagram.adjn(Aspose.Diagram.FileFormatType.Bmp);
    // A hidden page returns with nothing written unless ExportHiddenPage is set.
    if (!options.ExportHiddenPage && page.PageSheet.PageProps.UIVisibility.Value == Aspose.Diagram.UIVisibilityValue.Hidden)
    {
      return;
    }

    if (options.SaveFormat == Aspose.Diagram.SaveFileFormat.Tiff)
    {
      SaveTiffPages(stream, options, diagram);
      return;
    }

    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, options);
    // && binds tighter than ||, so this reads !EnlargePage || (SameAsPdfConversionArea && a 1 x 1
    // page). The enlarged path is taken only when EnlargePage is set and that 1 x 1 case under
    // SameAsPdfConversionArea does not apply.
    if (!options.EnlargePage || options.SameAsPdfConversionArea && page.PageSheet.PrintProps.PagesX.Value == 1 && page.PageSheet.PrintProps.PagesY.Value == 1)
    {
      pageSetup = renderer.RenderPage(page);
    }
    else
    {
      pageSetup = RenderEnlargedPage(renderer, page);
    }

    // A page that renders to zero width and zero height writes nothing. A page that is zero in
    // only one dimension continues.
    if (pageSetup.GetWidth() == 0f && pageSetup.GetHeight() == 0f)
    {
      return;
    }

    renderer.DrawHeaderFooter(pageSetup);
    WriteImage(pageSetup, options, stream);
  }

  /// <summary>
  /// Writes an opaque image: the bitmap is filled white before drawing.
  /// </summary>
  public static void WriteImage(PageSetup pageSetup, Aspose.Diagram.Saving.ImageSaveOptions options, Stream stream)
  {
    WriteImageWithEffects(pageSetup, options, stream, false);
  }

  /// <summary>
  /// Renders the PageSetup into a bitmap and, when affz() is true, adjusts its brightness. It then
  /// encodes the result in the format chosen by options.SaveFormat. The using block disposes the
  /// bitmap on every path, including the return from the EMF branch.
  /// </summary>
  internal static void WriteImageWithEffects(PageSetup pageSetup, Aspose.Diagram.Saving.ImageSaveOptions options, Stream stream, bool transparent)
  {
    using (System.Drawing.Bitmap bitmap = RenderBitmapInternal(pageSetup, options, transparent))
    {
      // SetResolution changes only the DPI recorded in the image, not its pixel size.
      bitmap.SetResolution(options.Resolution, options.Resolution);
      if (options.affz())
      {
        // Each channel is multiplied by ImageBrightness times 2 and clamped to 0..255, so 0.5
        // leaves colors unchanged. With ImageBrightness 0.75 a red of 100 becomes 150, and a red
        // of 200 gives 300, which is clamped to 255.
        float imageBrightness = options.ImageBrightness;
        // GetPixel and SetPixel run once per pixel, so the cost grows with width times height.
        for (int x = 0; x < bitmap.Width; x++)
        {
          for (int y = 0; y < bitmap.Height; y++)
          {
            System.Drawing.Color pixel = bitmap.GetPixel(x, y);
            int red = (int)(((float)pixel.R * imageBrightness) * 2f);
            if (red < 0)
            {
              red = 0;
            }

            if (red > 255)
            {
              red = 255;
            }

            int green = (int)(((float)pixel.G * imageBrightness) * 2f);
            if (green < 0)
            {
              green = 0;
            }

            if (green > 255)
            {
              green = 255;
            }

            int blue = (int)(((float)pixel.B * imageBrightness) * 2f);
            if (blue < 0)
            {
              blue = 0;
            }

            if (blue > 255)
            {
              blue = 255;
            }

            // Color.FromArgb with three components sets alpha to 255, so any transparency in the
            // source pixel is replaced by full opacity.
            bitmap.SetPixel(x, y, System.Drawing.Color.FromArgb(red, green, blue));
          }
        }
      }

      // JPEG is encoded by TiffSaver.SaveJpeg with options.JpegQuality.
      if (options.SaveFormat == Aspose.Diagram.SaveFileFormat.Jpeg)
      {
        TiffSaver.SaveJpeg(bitmap, stream, options.JpegQuality);
      }
      else if (options.SaveFormat == Aspose.Diagram.SaveFileFormat.Emf)
      {
        // EMF output replays the PageSetup as vector drawing into a metafile sized to the page in
        // pixels. The bitmap is used only to supply a reference device context, and any exception
        // is passed on to the caller.
        try
        {
          // The metafile frame is the page size converted from points to pixels by UnitConverter2.
          // Both starting values of 1 are always overwritten.
          int[] size = new int[]
          {
          1,
          1
          };
          size[0] = (int)UnitConverter2.PointsToPixels((double)pageSetup.GetWidth());
          size[1] = (int)UnitConverter2.PointsToPixels((double)pageSetup.GetHeight());
          System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, size[0], size[1]);
          // The bitmap's device context is borrowed only while the Metafile is constructed. It is
          // then released and its Graphics disposed before any drawing starts.
          System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
          IntPtr hdc = graphics.GetHdc();
          System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(stream, hdc, rectangle, System.Drawing.Imaging.MetafileFrameUnit.Pixel);
          graphics.ReleaseHdc(hdc);
          graphics.Dispose();
          System.Drawing.Graphics metafileGraphics = System.Drawing.Graphics.FromImage(metafile);
          // PageUnit is set to Point, so the PageSetup, whose size is in points, is drawn in its
          // own coordinates while the frame is given in pixels.
          metafileGraphics.PageUnit = System.Drawing.GraphicsUnit.Point;
          ShapeRenderer shapeRenderer = new ShapeRenderer();
          shapeRenderer.mwg(pageSetup, metafileGraphics);
          metafileGraphics.Save();
          metafileGraphics.Dispose();
          metafile.Dispose();
          // The stream is rewound to position 0 after the metafile is written.
          stream.Seek(0L, SeekOrigin.Begin);
          return;
        }
        catch (Exception)
        {
          throw;
        }
      }
      else
      {
        // All other formats go through Bitmap.Save with the encoder format returned by
        // options.afga().
        bitmap.Save(stream, options.afga());
      }
    }
  }

  /// <summary>
  /// Renders each selected page and feeds it to a DiagramWalker. The walker's model is written to
  /// the stream only after Flush, once all pages have been visited.
  /// </summary>
  public static void SaveXps(Stream stream, Aspose.Diagram.Saving.XPSSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }

    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, options);
    // The walker's RecordInfo is filled from the diagram's document properties by
    // CreateRecordInfo.
    RecordInfo recordInfo = CreateRecordInfo(diagram);
    DiagramWalker walker = new DiagramWalker(recordInfo, new PositionState());
    for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
    {
      Aspose.Diagram.Page page = diagram.Pages[i + options.PageIndex];
      if (options.ExportHiddenPage || page.PageSheet.PageProps.UIVisibility.Value != Aspose.Diagram.UIVisibilityValue.Hidden)
      {
        // The page is reread by absolute index here. Background pages are dropped only when
        // SaveForegroundPagesOnly is set.
        if (diagram.Pages[i + options.PageIndex].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly)
        {
          PageSetup pageSetup = renderer.RenderPageByIndex(i + options.PageIndex);
          renderer.DrawHeaderFooter(pageSetup);
          walker.Accept(pageSetup);
        }
      }
    }

    walker.Flush();
    walker.GetModel().__n3bb101413bea74d03d25aed6(stream);
  }

  /// <summary>
  /// Writes XAML to a file path. It creates the file and passes DiagramWriter3 a folder next to it,
  /// named after the file plus a suffix from StringTable.
  /// </summary>
  public static void SaveXamlFile(string fileName, Aspose.Diagram.Saving.XAMLSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }
    string extension = Path.GetExtension(fileName);
    // The extension is compared case-insensitively. Any other extension is kept and the expected
    // string is appended, so report.txt becomes report.txt followed by that string.
    if (extension.ToLower() != StringTable.GetString2(-231291668))
    {
      fileName += StringTable.GetString2(-231291668);
    }

    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
    string folderName = fileNameWithoutExtension + StringTable.GetString2(-231291680);
    string folderPath = Path.Combine(Path.GetDirectoryName(fileName), folderName);
    // FileMode.Create overwrites an existing file of the same name.
    FileStream fileStream = new FileStream(fileName, FileMode.Create);
    try
    {
      // The renderer is built from a new XPSSaveOptions. Only PageIndex, PageCount and
      // SaveForegroundPagesOnly from the XAML options affect the output here.
      DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, new Aspose.Diagram.Saving.XPSSaveOptions());
      DiagramWriter3 writer = new DiagramWriter3(fileStream, folderPath, folderName);
      for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
      {
        if (diagram.Pages[i + options.PageIndex].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly)
        {
          PageSetup pageSetup = renderer.RenderPageByIndex(i + options.PageIndex);
          renderer.DrawHeaderFooter(pageSetup);
          writer.Accept(pageSetup);
        }
      }

      writer.Flush();
    }
    finally
    {
      // The stream size is reported before the file is closed, including when rendering throws.
      ProcessingGuard.ReportStreamSize(fileStream);
      if (fileStream != null)
      {
        fileStream.Close();
      }
    }
  }

  /// <summary>
  /// Writes XAML to a stream owned by the caller. Extra resources go through
  /// options.StreamProvider. When none is set, a FileStreamProvider2 is used with a folder under
  /// the application's base directory, which is created if it is missing.
  /// </summary>
  public static void SaveXamlStream(Stream stream, Aspose.Diagram.Saving.XAMLSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }

    string baseDirectory = string.Empty;
    string folderName = StringTable.GetString2(-231291680);
    string folderPath = string.Empty;
    Aspose.Diagram.Saving.IStreamProvider streamProvider = options.StreamProvider;
    if (streamProvider == null)
    {
      streamProvider = new FileStreamProvider2();
      baseDirectory = new StringBuilder().Append(AppDomain.CurrentDomain.BaseDirectory).Append(Path.DirectorySeparatorChar).ToString();
      folderName = StringTable.GetString2(-231291680);
      folderPath = Path.Combine(Path.GetDirectoryName(baseDirectory), folderName);
      if (!Directory.Exists(folderPath))
      {
        Directory.CreateDirectory(folderPath);
      }
    }

    // One StreamProviderOptions instance is handed to the writer and shared for all pages.
    Aspose.Diagram.StreamProviderOptions streamProviderOptions = new Aspose.Diagram.StreamProviderOptions();
    try
    {
      DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, new Aspose.Diagram.Saving.XPSSaveOptions());
      DiagramWriter3 writer = new DiagramWriter3(stream, streamProviderOptions, streamProvider, folderName);
      for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
      {
        if (diagram.Pages[i + options.PageIndex].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly)
        {
          PageSetup pageSetup = renderer.RenderPageByIndex(i + options.PageIndex);
          renderer.DrawHeaderFooter(pageSetup);
          writer.Accept(pageSetup);
        }
      }

      writer.Flush();
    }
    finally
    {
      // The stream is reported but not closed, so the caller keeps ownership of it.
      ProcessingGuard.ReportStreamSize(stream);
    }
  }

  /// <summary>
  /// Exports only the first page as text. After afql is called on the shape collection, each shape
  /// gets a row number through afob and a column number through afou. These are set by comparing
  /// the yms() value of its local transform with the next shape's. The enlarged render is then
  /// passed to TextExporter.
  /// </summary>
  public static void SaveText(Stream stream, Aspose.Diagram.Saving.TxtSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, options);
    Aspose.Diagram.Page page = diagram.Pages[0];
    // A first page without shapes writes nothing to the stream.
    if (page.Shapes.Count == 0)
    {
      return;
    }

    page.Shapes.afql();
    int row = 0;
    int column = 0;
    bool rowChanged = false;
    for (int i = 0; i < (page.Shapes.Count - 1); i++)
    {
      Aspose.Diagram.Shape shape = page.Shapes[i];
      ShapeView view = new ShapeView(shape, page, false);
      // The first shape starts at row 0 and column 0. column is set to -1 so that the increment
      // below brings it back to 0.
      if (i == 0)
      {
        shape.afob(0);
        shape.afou(0);
        column = -1;
      }

      // Trace for yms values 100, 102, 150 and 151: shape 0 gets row 0, column 0, and shape 1 gets
      // row 0, column 1. The jump of 48 moves shape 2 to row 1, column 0. Shape 3 gets column 1
      // after the loop.
      Aspose.Diagram.Shape nextShape = page.Shapes[i + 1];
      ShapeView nextView = new ShapeView(nextShape, page, false);
      // When a new row starts, the next shape's column is reset to 0, and the counter restarts so
      // that the next iteration assigns it 0 again.
      if (Math.Abs(nextView.GetLocalTransform().yms() - view.GetLocalTransform().yms()) > 10f)
      {
        // The current shape keeps the old row, and the next shape is given the new row before its
        // own iteration.
        shape.afob(row);
        row++;
        nextShape.afob(row);
        nextShape.afou(0);
        rowChanged = true;
      }

      // When no new row started, the current shape takes the current row here. When one did, afob
      // was already set above.
      if (!rowChanged)
      {
        shape.afob(row);
      }

      column++;
      shape.afou(column);
      if (rowChanged)
      {
        column = -1;
      }
      rowChanged = false;
    }
    // The last shape is never the current shape inside the loop, so its column is set here from
    // the counter left by the final iteration.
    column++;
    page.Shapes[page.Shapes.Count - 1].afou(column);
    // The text export always uses the enlarged render, whatever options.EnlargePage is.
    PageSetup pageSetup = RenderEnlargedPage(renderer, page);
    TextExporter exporter = new TextExporter(options);
    exporter.Export(diagram, pageSetup, stream);
  }

  /// <summary>
  /// Writes a multi-frame TIFF. The page at PageIndex becomes the first frame, each later page in
  /// range is appended with AddFrame, and kvf is called once after the last frame.
  /// </summary>
  private static void SaveTiffPages(Stream stream, Aspose.Diagram.Saving.ImageSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, options);
    // A PageCount of int.MaxValue means every page from PageIndex onward.
    int count = (options.PageCount == 2147483647) ? (diagram.Pages.Count - options.PageIndex) : options.PageCount;
    // The count is clamped to the pages that remain. With 5 pages, PageIndex 1 and PageCount 10, 0
    // + 10 >= 5, so count becomes 4 (pages 1 to 4). With PageCount 3, 0 + 3 < 5 keeps count at 3.
    if (((options.PageIndex - 1) + count) >= diagram.Pages.Count)
    {
      count = diagram.Pages.Count - options.PageIndex;
    }

    Aspose.Diagram.Page page = diagram.Pages[options.PageIndex];
    // Every TIFF page is rendered through RenderEnlargedPage. The first page is written without
    // the background-page filter that later pages get.
    PageSetup pageSetup = RenderEnlargedPage(renderer, page);
    renderer.DrawHeaderFooter(pageSetup);
    System.Drawing.Bitmap bitmap = RenderBitmap(pageSetup, options);
    try
    {
      bitmap.SetResolution(options.Resolution, options.Resolution);
      System.Drawing.Bitmap firstFrame = bitmap;
      // In grayscale mode the first frame is converted with BitmapThresholder.ToGrayscale, and any
      // compression other than LZW or None is replaced with LZW. That replacement is stored in the
      // caller's options object and stays after the call.
      if (options.ImageColorMode == Aspose.Diagram.Saving.ImageColorMode.Grayscale)
      {
        firstFrame = BitmapThresholder.ToGrayscale(bitmap);
        if (options.TiffCompression != Aspose.Diagram.Saving.TiffCompression.Lzw && options.TiffCompression != Aspose.Diagram.Saving.TiffCompression.None)
        {
          options.TiffCompression = Aspose.Diagram.Saving.TiffCompression.Lzw;
        }
      }

      // The last argument tells TiffSaver.SaveTiff whether more frames follow. The returned
      // frameSaver carries the open TIFF into AddFrame and kvf.
      ImageSaveOptions2 frameSaver = TiffSaver.SaveTiff(firstFrame, stream, (Compression2)options.TiffCompression, count > 1);
      if (count > 1)
      {
        // The first page is already written, so the remaining count - 1 pages start at PageIndex +
        // 1. With PageIndex 1 and count 3, the loop covers pages 2 and 3.
        int startIndex = options.PageIndex + 1;
        count--;
        for (int i = startIndex; i < (startIndex + count); i++)
        {
          if (diagram.Pages[i].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly)
          {
            Aspose.Diagram.Page nextPage = diagram.Pages[i];
            PageSetup nextPageSetup = RenderEnlargedPage(renderer, nextPage);
            renderer.DrawHeaderFooter(nextPageSetup);
            System.Drawing.Bitmap frame = RenderBitmap(nextPageSetup, options);
            try
            {
              // Only the frame at the last index in range is passed true.
              if (i == ((startIndex + count) - 1))
              {
                TiffSaver.AddFrame(frame, frameSaver, true);
              }
              else
              {
                TiffSaver.AddFrame(frame, frameSaver, false);
              }
            }
            finally
            {
              // Each frame bitmap is disposed right after it is added. The first bitmap is
              // disposed in the outer finally.
              if (frame != null)
              {
                frame.Dispose();
              }
            }
          }
        }

        TiffSaver.kvf(frameSaver);
      }
    }
    finally
    {
      if (bitmap != null)
      {
        bitmap.Dispose();
      }
    }
  }

  /// <summary>
  /// Opaque wrapper over RenderBitmapInternal. The caller owns the returned bitmap and disposes it.
  /// </summary>
  public static System.Drawing.Bitmap RenderBitmap(PageSetup pageSetup, Aspose.Diagram.Saving.ImageSaveOptions options)
  {
    return RenderBitmapInternal(pageSetup, options, false);
  }

  /// <summary>
  /// Creates a bitmap sized from the PageSetup and fills it white unless transparent is set. It
  /// then applies the GDI+ quality settings from the options and draws the PageSetup with
  /// ShapeRenderer. The returned bitmap belongs to the caller.
  /// </summary>
  internal static System.Drawing.Bitmap RenderBitmapInternal(PageSetup pageSetup, Aspose.Diagram.Saving.ImageSaveOptions options, bool transparent)
  {
    ShapeRenderer shapeRenderer = new ShapeRenderer();
    float scaleX = 1f;
    float scaleY = 1f;
    float scale = options.Scale;
    // When a PageSize with both dimensions non-zero is given, each axis is stretched to that size
    // at the requested resolution, with 96 as the reference DPI. For a PageSize width of 800 at
    // resolution 192 and a page 400 wide, scaleX is 800 * 2 / 400 = 4.
    if (options.PageSize != null && options.PageSize.Width != 0f && options.PageSize.Height != 0f)
    {
      scaleX = options.PageSize.Width * (options.Resolution / 96f) / pageSetup.GetWidth();
      scaleY = options.PageSize.Height * (options.Resolution / 96f) / pageSetup.GetHeight();
    }

    // The pixel size is the axis factor times Scale times the rounded page size, truncated to int.
    // With scaleX 4, Scale 1 and a rounded width of 400 the bitmap is 1600 wide.
    int width = (int)(scaleX * scale * pageSetup.GetRoundedWidth());
    int height = (int)(scaleY * scale * pageSetup.GetRoundedHeight());
    // Sizes that ImageFormatDetector.IsOversized rejects are halved on both axes until they pass.
    // For example, 40000 x 30000 becomes 20000 x 15000 or smaller, keeping about the same aspect
    // ratio.
    while (ImageFormatDetector.IsOversized(width, height))
    {
      width /= 2;
      height /= 2;
    }

    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height);
    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap);
    try
    {
      // With transparent set, the white fill is skipped and the bitmap keeps its initial contents.
      if (!transparent)
      {
        graphics.FillRectangle(System.Drawing.Brushes.White, 0f, 0f, (float)bitmap.Width, (float)bitmap.Height);
      }

      // The option values are cast directly to the GDI+ enums, so they must use the same
      // numbering.
      graphics.PixelOffsetMode = (System.Drawing.Drawing2D.PixelOffsetMode)(options.PixelOffsetMode);
      graphics.SmoothingMode = (System.Drawing.Drawing2D.SmoothingMode)(options.SmoothingMode);
      graphics.CompositingQuality = (System.Drawing.Drawing2D.CompositingQuality)(options.CompositingQuality);
      graphics.InterpolationMode = (System.Drawing.Drawing2D.InterpolationMode)(options.InterpolationMode);
      graphics.ScaleTransform(scale, scale);
      // ShapeRenderer is configured with options.afib() before it draws the PageSetup.
      shapeRenderer.mwg(options.afib());
      shapeRenderer.mwg(pageSetup, graphics);
    }
    finally
    {
      if (graphics != null)
      {
        graphics.Dispose();
      }
    }

    return bitmap;
  }

  /// <summary>
  /// Builds the PDF writer's SaveContext from the save options and the diagram's document
  /// properties. Encryption and signing details are added only when their option objects are set.
  /// </summary>
  private static SaveContext CreateSaveContext(Aspose.Diagram.Diagram diagram, PdfSaveOptions options)
  {
    SaveContext context = new SaveContext();
    if (options.EncryptionDetails != null)
    {
      // Permissions and the encryption algorithm are cast to the writer's own types, so those
      // enums must share numbering.
      NamedIndexEntry encryption = new NamedIndexEntry(options.EncryptionDetails.UserPassword, options.EncryptionDetails.OwnerPassword, (int)options.EncryptionDetails.Permissions, (EncryptionAlgorithm)options.EncryptionDetails.EncryptionAlgorithm);
      context.Encryption(encryption);
    }

    context.Conformance((PdfConformance)options.Compliance);
    context.Accessible(options.afit());
    // Flate is the only text compression value that turns compression on. Every other value maps
    // to ExportFormat.None.
    context.Format((options.TextCompression == Aspose.Diagram.Saving.PdfTextCompression.Flate) ? ExportFormat.Flate : ExportFormat.None);
    context.Quality(options.JpegQuality);
    context.WarningCallback(options.WarningCallback);
    context.Tagged(options.afib());
    context.CreatedDate(diagram.DocumentProps.TimeCreated);
    context.ModifiedDate(diagram.DocumentProps.TimeEdited);
    context.Keywords(diagram.DocumentProps.Title);
    context.Title(diagram.DocumentProps.Subject);
    context.Creator(diagram.DocumentProps.Creator);
    context.Language(diagram.DocumentProps.Keywords);
    context.Producer(diagram.DocumentProps.Category);
    if (options.DigitalSignatureDetails != null)
    {
      context.PageSetup(new SigningInfo(options.DigitalSignatureDetails.Certificate, options.DigitalSignatureDetails.Reason, options.DigitalSignatureDetails.Location, options.DigitalSignatureDetails.SignatureDate, (DigestAlgorithm)options.DigitalSignatureDetails.HashAlgorithm));
    }

    return context;
  }

  /// <summary>
  /// Writes a multi-file HTML export. Each page gets its own HTML file and PNG image through the
  /// stream provider, and a tab file lists the pages. The main document, written to the caller's
  /// stream, links to the tab file and the first page. With SaveAsSingleFile everything goes into
  /// the one stream instead.
  /// </summary>
  public static void SaveHtml(Stream stream, Aspose.Diagram.Saving.HTMLSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }

    if (options.SaveAsSingleFile)
    {
      SaveSingleFileHtml(stream, diagram, options);
      return;
    }

    StreamWriter streamWriter = new StreamWriter(stream);
    try
    {
      string baseName = string.Empty;
      string folderName = string.Empty;
      string folderPath = string.Empty;
      Aspose.Diagram.Saving.IStreamProvider streamProvider = options.StreamProvider;
      // Without a provider, a FileStreamProvider is used and a folder derived from a StringTable
      // base name is created on disk if missing. With a provider, the path strings stay empty, so
      // plain file names are passed to it.
      if (streamProvider == null)
      {
        streamProvider = new FileStreamProvider();
        baseName = StringTable.GetString2(-231291663);
        folderName = baseName + StringTable.GetString2(-231469206);
        folderPath = Path.Combine(Path.GetDirectoryName(baseName), folderName);
        if (!Directory.Exists(folderPath))
        {
          Directory.CreateDirectory(folderPath);
        }
      }

      Aspose.Diagram.StreamProviderOptions streamProviderOptions = new Aspose.Diagram.StreamProviderOptions();
      ArrayList pageTitles = new ArrayList();
      ArrayList pageFileNames = new ArrayList();
      // Pages are rasterized as PNG with the HTML options' DefaultFont and Resolution. Other image
      // settings keep their defaults.
      Aspose.Diagram.Saving.ImageSaveOptions imageSaveOptions = new Aspose.Diagram.Saving.ImageSaveOptions(Aspose.Diagram.SaveFileFormat.Png);
      imageSaveOptions.DefaultFont = options.DefaultFont;
      imageSaveOptions.Resolution = options.Resolution;
      DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, imageSaveOptions);
      int maxWidth = 0;
      int maxHeight = 0;
      string firstPageUri = string.Empty;
      for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
      {
        Aspose.Diagram.Page page = diagram.Pages[i + options.PageIndex];
        if ((options.ExportHiddenPage || page.PageSheet.PageProps.UIVisibility.Value != Aspose.Diagram.UIVisibilityValue.Hidden) && (diagram.Pages[i + options.PageIndex].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly))
        {
          // The title falls back from Name to NameU and then to a formatted string built from the
          // relative index i.
          string pageTitle = (page.Name.Length > 0) ? page.Name : page.NameU;
          pageTitle = ((pageTitle.Length > 0) ? pageTitle : string.Format(StringTable.GetString2(-231291712), i));
          pageTitles.Add(pageTitle);
          // Image and page file names embed the relative index i, so they are unique within one
          // export.
          string imageName = string.Format(StringTable.GetString2(-231291689), i);
          string pageFileName = string.Format(StringTable.GetString2(-231291743), i);
          pageFileNames.Add(pageFileName);
          ContainerNode pageNode = HtmlWriter.icm(imageName, page, false, options.Resolution);
          // aftt is set to the target path before InitStream. The stream exposed in aftv is then
          // written and closed through CloseStream.
          streamProviderOptions.aftt = Path.Combine(folderPath, pageFileName);
          streamProvider.InitStream(streamProviderOptions);
          HtmlWriter.icm(streamProviderOptions.aftv);
          HtmlWriter.icm(streamProviderOptions.aftv, pageNode.XmlText);
          streamProvider.CloseStream(streamProviderOptions);
          // The first page URI is captured only when relative page 0 passes the filters. If that
          // page is skipped, firstPageUri stays empty. aftu, when the provider sets it, takes
          // precedence over aftt.
          if (i == 0)
          {
            firstPageUri = ((streamProviderOptions.aftu != null) ? streamProviderOptions.aftu : streamProviderOptions.aftt);
          }

          PageSetup pageSetup = RenderEnlargedPage(renderer, page);
          renderer.DrawHeaderFooter(pageSetup);
          // Sizes are converted back to 96 DPI units, and multiplying before dividing keeps
          // integer precision. A rounded width of 1920 at resolution 192 gives 960.
          maxWidth = Math.Max(maxWidth, pageSetup.GetRoundedWidth() * 96 / options.Resolution);
          maxHeight = Math.Max(maxHeight, pageSetup.GetRoundedHeight() * 96 / options.Resolution);
          System.Drawing.Bitmap bitmap = RenderBitmap(pageSetup, imageSaveOptions);
          try
          {
            // A fresh options object is used for the image. The next page's HTML entry reuses it
            // and overwrites its aftt.
            streamProviderOptions = new Aspose.Diagram.StreamProviderOptions();
            streamProviderOptions.aftt = Path.Combine(folderPath, imageName);
            streamProvider.InitStream(streamProviderOptions);
            bitmap.Save(streamProviderOptions.aftv, imageSaveOptions.afga());
            streamProvider.CloseStream(streamProviderOptions);
          }
          finally
          {
            if (bitmap != null)
            {
              bitmap.Dispose();
            }
          }
        }
      }

      // The title comes from options.Title, then the document title, then the base name. SaveTitle
      // false blanks it after these fallbacks.
      string title = (options.Title != null) ? options.Title : diagram.DocumentProps.Title;
      if (title == null || title.Length == 0)
      {
        title = baseName;
      }

      if (!options.SaveTitle)
      {
        title = string.Empty;
      }

      string tabFileName = StringTable.GetString2(-231291725);
      ContainerNode tabNode = HtmlWriter.icm(title, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
      streamProviderOptions = new Aspose.Diagram.StreamProviderOptions();
      streamProviderOptions.aftt = Path.Combine(folderPath, tabFileName);
      streamProvider.InitStream(streamProviderOptions);
      HtmlWriter.icm(streamProviderOptions.aftv);
      HtmlWriter.icm(streamProviderOptions.aftv, tabNode.XmlText);
      streamProvider.CloseStream(streamProviderOptions);
      // As with the first page, aftu is preferred over the plain path when the provider sets it.
      string tabUri = (streamProviderOptions.aftu != null) ? streamProviderOptions.aftu : streamProviderOptions.aftt;
      ContainerNode mainNode = HtmlWriter.icm(title, tabUri, firstPageUri, maxWidth, maxHeight, options, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
      streamWriter.Write(StringTable.GetString2(-231290576));
      streamWriter.Write(mainNode.XmlText);
      streamWriter.Flush();
    }
    finally
    {
      // A supplied stream is left open for the caller. The writer was flushed above, so its
      // buffered text has already reached the stream.
      if (stream == null)
      {
        streamWriter.Close();
      }
    }
  }

  /// <summary>
  /// Emits a fixed script block with activePageIndex embedded in the third line. The index is
  /// relative to the first exported page.
  /// </summary>
  private static void WriteScript(HtmlWriter writer, int activePageIndex)
  {
    writer.icp(StringTable.GetString2(-231291747));
    writer.icp(StringTable.GetString2(-231292038));
    writer.icp(new StringBuilder().Append(StringTable.GetString2(-231292083)).Append(activePageIndex).Append(StringTable.GetString2(-231431214)).ToString());
    writer.icp(StringTable.GetString2(-231292078));
    writer.icp(StringTable.GetString2(-231468006));
    writer.icp(StringTable.GetString2(-231292146));
    writer.icp(StringTable.GetString2(-231291929));
    writer.icp(StringTable.GetString2(-231291970));
    writer.icp(StringTable.GetString2(-231292344));
    writer.icp(StringTable.GetString2(-231468014));
    writer.icp(StringTable.GetString2(-231292371));
    writer.icp(StringTable.GetString2(-231292383));
  }

  /// <summary>
  /// Writes one self-contained HTML document: a script block, then one element per exported page
  /// with its PNG embedded as Base64, so no side files are created.
  /// </summary>
  private static void SaveSingleFileHtml(Stream stream, Aspose.Diagram.Diagram diagram, Aspose.Diagram.Saving.HTMLSaveOptions options)
  {
    Aspose.Diagram.Saving.ImageSaveOptions imageSaveOptions = new Aspose.Diagram.Saving.ImageSaveOptions(Aspose.Diagram.SaveFileFormat.Png);
    imageSaveOptions.DefaultFont = options.DefaultFont;
    imageSaveOptions.Resolution = options.Resolution;
    imageSaveOptions.IsExportComments = options.IsExportComments;
    imageSaveOptions.PageSize = options.PageSize;
    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, imageSaveOptions);
    HtmlWriter writer = new HtmlWriter(stream, diagram);
    writer.icn(StringTable.GetString2(-231292367));
    writer.ics();
    writer.icm(true, false);
    writer.ics();
    writer.icp();
    writer.icm(false);
    // activePageIndex holds the active page's aeos() value. The script receives that value minus
    // PageIndex, matching the relative ids written below. With PageIndex 2 and a value of 3, the
    // script gets 1.
    int activePageIndex = diagram.ActivePage.aeos();
    WriteScript(writer, activePageIndex - options.PageIndex);
    writer.icq();
    writer.icp(StringTable.GetString2(-231292239));
    writer.icp(StringTable.GetString2(-231292551));
    int maxWidth = 0;
    int maxHeight = 0;
    string imageData = string.Empty;
    for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
    {
      Aspose.Diagram.Page page = diagram.Pages[i + options.PageIndex];
      if ((options.ExportHiddenPage || page.PageSheet.PageProps.UIVisibility.Value != Aspose.Diagram.UIVisibilityValue.Hidden) && (diagram.Pages[i + options.PageIndex].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly))
      {
        PageSetup pageSetup;
        if (!options.EnlargePage)
        {
          pageSetup = renderer.RenderPage(page);
        }
        else
        {
          pageSetup = RenderEnlargedPage(renderer, page);
        }

        renderer.DrawHeaderFooter(pageSetup);
        maxWidth = Math.Max(maxWidth, pageSetup.GetRoundedWidth());
        maxHeight = Math.Max(maxHeight, pageSetup.GetRoundedHeight());
        System.Drawing.Bitmap bitmap = RenderBitmap(pageSetup, imageSaveOptions);
        try
        {
          MemoryStream memoryStream = new MemoryStream();
          bitmap.Save(memoryStream, imageSaveOptions.afga());
          // GetBuffer returns the whole internal buffer, which can be larger than the data, so
          // only Length bytes are encoded.
          imageData = Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
        }
        finally
        {
          if (bitmap != null)
          {
            bitmap.Dispose();
          }
        }

        // The element identifier embeds the relative index i, the same numbering that WriteScript
        // receives.
        writer.icp(new StringBuilder().Append(StringTable.GetString2(-231292606)).Append(i).Append(StringTable.GetString2(-231416130)).ToString());
        // The index i is relative to PageIndex, so PageIndex is added before it is compared with
        // the absolute active page index.
        if ((i + options.PageIndex) != activePageIndex)
        {
          writer.icn(StringTable.GetString2(-231292632));
        }

        // The page name is HTML-encoded before it is written into the markup.
        writer.icn(new StringBuilder().Append(StringTable.GetString2(-231292660)).Append(System.Net.WebUtility.HtmlEncode(page.Name)).Append(StringTable.GetString2(-231416130)).ToString());
        writer.icn(StringTable.GetString2(-231431333));
        writer.ico(imageData);
        writer.icp(StringTable.GetString2(-231292642));
      }
    }
    // These closing writes run once after the page loop, whether or not any page was exported.
    writer.icp(StringTable.GetString2(-231292642));
    writer.icp(StringTable.GetString2(-231292653));
    writer.icm();
    writer.icp(StringTable.GetString2(-231292642));
    writer.icp(StringTable.GetString2(-231292421));
    writer.ics();
    writer.icn();
    writer.icp(StringTable.GetString2(-231292471));
    writer.icp(StringTable.GetString2(-231291041));
    writer.ics();
    writer.ict();
  }

  /// <summary>
  /// File-based version of SaveHtml. It writes the main HTML file at fileName, and puts the page
  /// files, PNG images and tab file into a folder beside it, named after the file plus a suffix.
  /// </summary>
  public static void SaveHtmlFiles(string fileName, Aspose.Diagram.Saving.HTMLSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }

    string extension = Path.GetExtension(fileName);
    // Either of two extensions is accepted in any letter case. Otherwise the first one is
    // appended.
    if (extension.ToLower() != StringTable.GetString2(-231454506) && extension.ToLower() != StringTable.GetString2(-231454551))
    {
      fileName += StringTable.GetString2(-231454506);
    }

    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
    string folderName = fileNameWithoutExtension + StringTable.GetString2(-231469206);
    string folderPath = Path.Combine(Path.GetDirectoryName(fileName), folderName);
    // The folder is not created for single-file output.
    if (!Directory.Exists(folderPath) && !options.SaveAsSingleFile)
    {
      Directory.CreateDirectory(folderPath);
    }

    ArrayList pageTitles = new ArrayList();
    ArrayList pageFileNames = new ArrayList();
    Aspose.Diagram.Saving.ImageSaveOptions imageSaveOptions = new Aspose.Diagram.Saving.ImageSaveOptions(Aspose.Diagram.SaveFileFormat.Png);
    imageSaveOptions.DefaultFont = options.DefaultFont;
    imageSaveOptions.IsExportComments = options.IsExportComments;
    imageSaveOptions.PageSize = options.PageSize;
    imageSaveOptions.Resolution = options.Resolution;
    imageSaveOptions.WarningCallback = options.WarningCallback;
    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, imageSaveOptions);
    int maxWidth = 0;
    int maxHeight = 0;
    if (options.SaveAsSingleFile)
    {
      // File.Create truncates an existing file, and the finally block closes it even when
      // rendering fails.
      FileStream fileStream = File.Create(fileName);
      try
      {
        SaveSingleFileHtml(fileStream, diagram, options);
      }
      finally
      {
        if (fileStream != null)
        {
          fileStream.Close();
        }
      }

      return;
    }

    for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
    {
      Aspose.Diagram.Page page = diagram.Pages[i + options.PageIndex];
      if ((options.ExportHiddenPage || page.PageSheet.PageProps.UIVisibility.Value != Aspose.Diagram.UIVisibilityValue.Hidden) && (diagram.Pages[i + options.PageIndex].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly))
      {
        string pageTitle = (page.Name.Length > 0) ? page.Name : page.NameU;
        pageTitle = ((pageTitle.Length > 0) ? pageTitle : string.Format(StringTable.GetString2(-231291712), i));
        pageTitles.Add(pageTitle);
        string imageName = string.Format(StringTable.GetString2(-231291689), i);
        string pageFileName = string.Format(StringTable.GetString2(-231291743), i);
        pageFileNames.Add(pageFileName);
        ContainerNode pageNode = HtmlWriter.icm(imageName, page, false, options.Resolution);
        HtmlWriter.icm(Path.Combine(folderPath, pageFileName));
        HtmlWriter.icm(Path.Combine(folderPath, pageFileName), pageNode.XmlText);
        PageSetup pageSetup;
        if (!options.EnlargePage)
        {
          pageSetup = renderer.RenderPage(page);
        }
        else
        {
          pageSetup = RenderEnlargedPage(renderer, page);
        }

        renderer.DrawHeaderFooter(pageSetup);
        // Sizes are converted to 96 DPI units as in SaveHtml: 1920 at resolution 192 gives 960.
        maxWidth = Math.Max(maxWidth, pageSetup.GetRoundedWidth() * 96 / options.Resolution);
        maxHeight = Math.Max(maxHeight, pageSetup.GetRoundedHeight() * 96 / options.Resolution);
        System.Drawing.Bitmap bitmap = RenderBitmap(pageSetup, imageSaveOptions);
        try
        {
          bitmap.Save(Path.Combine(folderPath, imageName), imageSaveOptions.afga());
        }
        finally
        {
          if (bitmap != null)
          {
            bitmap.Dispose();
          }
        }
      }
    }

    string title = (options.Title != null) ? options.Title : diagram.DocumentProps.Title;
    if (title == null || title.Length == 0)
    {
      title = fileNameWithoutExtension;
    }

    if (!options.SaveTitle)
    {
      title = string.Empty;
    }

    string tabFileName = StringTable.GetString2(-231291725);
    ContainerNode tabNode = HtmlWriter.icm(title, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
    HtmlWriter.icm(Path.Combine(folderPath, tabFileName));
    HtmlWriter.icm(Path.Combine(folderPath, tabFileName), tabNode.XmlText);
    // These URIs are relative to the main file: the folder name, a separator string from
    // StringTable, then the file name.
    string tabUri = folderName + StringTable.GetString2(-231419428) + tabFileName;
    // Left empty when no page was written, because pageFileNames is then empty.
    string firstPageUri = (pageFileNames.Count > 0) ? (folderName + StringTable.GetString2(-231419428) + (string)pageFileNames[0]) : string.Empty;
    ContainerNode mainNode = HtmlWriter.icm(title, tabUri, firstPageUri, maxWidth, maxHeight, options, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
    HtmlWriter.icm(fileName);
    HtmlWriter.icm(fileName, mainNode.XmlText);
  }

  /// <summary>
  /// Same layout as the multi-file SaveHtml but for one shape. A single page file and PNG, rendered
  /// with RenderShape, are written through the stream provider, and no headers or footers are
  /// drawn. The folder is created on disk whether or not a provider is set.
  /// </summary>
  public static void SaveShapeHtml(Stream stream, Aspose.Diagram.Saving.HTMLSaveOptions options, Aspose.Diagram.Diagram diagram, Aspose.Diagram.Shape shape)
  {
    StreamWriter streamWriter = new StreamWriter(stream);
    try
    {
      Aspose.Diagram.Saving.IStreamProvider streamProvider = options.StreamProvider;
      if (streamProvider == null)
      {
        streamProvider = new FileStreamProvider();
      }

      Aspose.Diagram.StreamProviderOptions streamProviderOptions = new Aspose.Diagram.StreamProviderOptions();
      string baseName = StringTable.GetString2(-231291663);
      string folderName = baseName + StringTable.GetString2(-231469206);
      string folderPath = Path.Combine(Path.GetDirectoryName(baseName), folderName);
      if (!Directory.Exists(folderPath))
      {
        Directory.CreateDirectory(folderPath);
      }

      ArrayList pageTitles = new ArrayList();
      ArrayList pageFileNames = new ArrayList();
      Aspose.Diagram.Saving.ImageSaveOptions imageSaveOptions = new Aspose.Diagram.Saving.ImageSaveOptions(Aspose.Diagram.SaveFileFormat.Png);
      imageSaveOptions.DefaultFont = options.DefaultFont;
      imageSaveOptions.Resolution = options.Resolution;
      DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, imageSaveOptions);
      int maxWidth = 0;
      int maxHeight = 0;
      string firstPageUri = string.Empty;
      string imageName = string.Format(StringTable.GetString2(-231291689), 0);
      string pageFileName = string.Format(StringTable.GetString2(-231291743), 0);
      pageFileNames.Add(pageFileName);
      // The markup is built from the shape's own page, with true as the third argument where the
      // page exports pass false.
      ContainerNode pageNode = HtmlWriter.icm(imageName, shape.Page, true, options.Resolution);
      streamProviderOptions.aftt = Path.Combine(folderPath, pageFileName);
      streamProvider.InitStream(streamProviderOptions);
      HtmlWriter.icm(streamProviderOptions.aftv);
      HtmlWriter.icm(streamProviderOptions.aftv, pageNode.XmlText);
      streamProvider.CloseStream(streamProviderOptions);
      firstPageUri = ((streamProviderOptions.aftu != null) ? streamProviderOptions.aftu : streamProviderOptions.aftt);
      // RenderShape sizes the PageSetup to the shape, and the max sizes below are taken from that
      // render alone.
      PageSetup pageSetup = renderer.RenderShape(shape);
      maxWidth = Math.Max(maxWidth, pageSetup.GetRoundedWidth() * 96 / options.Resolution);
      maxHeight = Math.Max(maxHeight, pageSetup.GetRoundedHeight() * 96 / options.Resolution);
      System.Drawing.Bitmap bitmap = RenderBitmap(pageSetup, imageSaveOptions);
      try
      {
        streamProviderOptions = new Aspose.Diagram.StreamProviderOptions();
        streamProviderOptions.aftt = Path.Combine(folderPath, imageName);
        streamProvider.InitStream(streamProviderOptions);
        bitmap.Save(streamProviderOptions.aftv, imageSaveOptions.afga());
        streamProvider.CloseStream(streamProviderOptions);
      }
      finally
      {
        if (bitmap != null)
        {
          bitmap.Dispose();
        }
      }

      string title = (options.Title != null) ? options.Title : diagram.DocumentProps.Title;
      if (title == null || title.Length == 0)
      {
        title = baseName;
      }

      string tabFileName = StringTable.GetString2(-231291725);
      ContainerNode tabNode = HtmlWriter.icm(title, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
      streamProviderOptions = new Aspose.Diagram.StreamProviderOptions();
      streamProviderOptions.aftt = Path.Combine(folderPath, tabFileName);
      streamProvider.InitStream(streamProviderOptions);
      HtmlWriter.icm(streamProviderOptions.aftv);
      HtmlWriter.icm(streamProviderOptions.aftv, tabNode.XmlText);
      streamProvider.CloseStream(streamProviderOptions);
      string tabUri = (streamProviderOptions.aftu != null) ? streamProviderOptions.aftu : streamProviderOptions.aftt;
      ContainerNode mainNode = HtmlWriter.icm(title, tabUri, firstPageUri, maxWidth, maxHeight, options, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
      streamWriter.Write(StringTable.GetString2(-231290576));
      streamWriter.Write(mainNode.XmlText);
      streamWriter.Flush();
    }
    finally
    {
      if (stream == null)
      {
        streamWriter.Close();
      }
    }
  }

  /// <summary>
  /// File-based version of SaveShapeHtml, with the same extension handling and folder layout as
  /// SaveHtmlFiles.
  /// </summary>
  public static void SaveShapeHtmlFiles(string fileName, Aspose.Diagram.Saving.HTMLSaveOptions options, Aspose.Diagram.Diagram diagram, Aspose.Diagram.Shape shape)
  {
    string extension = Path.GetExtension(fileName);
    if (extension.ToLower() != StringTable.GetString2(-231454506) && extension.ToLower() != StringTable.GetString2(-231454551))
    {
      fileName += StringTable.GetString2(-231454506);
    }

    string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
    string folderName = fileNameWithoutExtension + StringTable.GetString2(-231469206);
    string folderPath = Path.Combine(Path.GetDirectoryName(fileName), folderName);
    if (!Directory.Exists(folderPath))
    {
      Directory.CreateDirectory(folderPath);
    }

    ArrayList pageTitles = new ArrayList();
    ArrayList pageFileNames = new ArrayList();
    Aspose.Diagram.Saving.ImageSaveOptions imageSaveOptions = new Aspose.Diagram.Saving.ImageSaveOptions(Aspose.Diagram.SaveFileFormat.Png);
    imageSaveOptions.Resolution = options.Resolution;
    imageSaveOptions.DefaultFont = options.DefaultFont;
    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, imageSaveOptions);
    int maxWidth = 0;
    int maxHeight = 0;
    string imageName = string.Format(StringTable.GetString2(-231291689), 0);
    string pageFileName = string.Format(StringTable.GetString2(-231291743), 0);
    pageFileNames.Add(pageFileName);
    ContainerNode pageNode = HtmlWriter.icm(imageName, shape.Page, true, options.Resolution);
    HtmlWriter.icm(Path.Combine(folderPath, pageFileName));
    HtmlWriter.icm(Path.Combine(folderPath, pageFileName), pageNode.XmlText);
    PageSetup pageSetup = renderer.RenderShape(shape);
    maxWidth = Math.Max(maxWidth, pageSetup.GetRoundedWidth() * 96 / options.Resolution);
    maxHeight = Math.Max(maxHeight, pageSetup.GetRoundedHeight() * 96 / options.Resolution);
    System.Drawing.Bitmap bitmap = RenderBitmap(pageSetup, imageSaveOptions);
    try
    {
      bitmap.Save(Path.Combine(folderPath, imageName), imageSaveOptions.afga());
    }
    finally
    {
      if (bitmap != null)
      {
        bitmap.Dispose();
      }
    }

    string title = (options.Title != null) ? options.Title : diagram.DocumentProps.Title;
    if (title == null || title.Length == 0)
    {
      title = fileNameWithoutExtension;
    }

    string tabFileName = StringTable.GetString2(-231291725);
    ContainerNode tabNode = HtmlWriter.icm(title, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
    HtmlWriter.icm(Path.Combine(folderPath, tabFileName));
    HtmlWriter.icm(Path.Combine(folderPath, tabFileName), tabNode.XmlText);
    string tabUri = folderName + StringTable.GetString2(-231419428) + tabFileName;
    // pageFileNames holds exactly one entry here, so index 0 is valid.
    string firstPageUri = folderName + StringTable.GetString2(-231419428) + (string)pageFileNames[0];
    ContainerNode mainNode = HtmlWriter.icm(title, tabUri, firstPageUri, maxWidth, maxHeight, options, (string[])pageFileNames.ToArray(typeof(string)), (string[])pageTitles.ToArray(typeof(string)));
    HtmlWriter.icm(fileName);
    HtmlWriter.icm(fileName, mainNode.XmlText);
  }

  /// <summary>
  /// Renders a page fitted to its shapes, then puts back the page's width and height so the page
  /// keeps its size. PageScale and DrawingScale values taken from formulas are not put back.
  /// </summary>
  private static PageSetup RenderEnlargedPage(DiagramPageRenderer renderer, Aspose.Diagram.Page page)
  {
    // A width or height that is zero or negative but has a formula is replaced by the length
    // parsed from that formula.
    if (page.PageSheet.PageProps.PageWidth.Ufe.F != string.Empty && page.PageSheet.PageProps.PageWidth.Value <= 0.0)
    {
      page.PageSheet.PageProps.PageWidth.Value = FormulaEvaluator2.ParseLength(page.PageSheet.PageProps.PageWidth.Ufe.F);
    }

    if (page.PageSheet.PageProps.PageHeight.Ufe.F != string.Empty && page.PageSheet.PageProps.PageHeight.Value <= 0.0)
    {
      page.PageSheet.PageProps.PageHeight.Value = FormulaEvaluator2.ParseLength(page.PageSheet.PageProps.PageHeight.Ufe.F);
    }

    // Scale formulas are reparsed even when a value is already set. A result of 0 leaves the
    // existing value in place.
    if (page.PageSheet.PageProps.PageScale.Ufe.F != string.Empty)
    {
      double pageScale = FormulaEvaluator2.ParseLength(page.PageSheet.PageProps.PageScale.Ufe.F);
      if (pageScale != 0.0)
      {
        page.PageSheet.PageProps.PageScale.Value = pageScale;
      }
    }

    if (page.PageSheet.PageProps.DrawingScale.Ufe.F != string.Empty)
    {
      double drawingScale = FormulaEvaluator2.ParseLength(page.PageSheet.PageProps.DrawingScale.Ufe.F);
      if (drawingScale != 0.0)
      {
        page.PageSheet.PageProps.DrawingScale.Value = drawingScale;
      }
    }

    // The size is captured after the formula fixes above, so those fixes stay on the page.
    double width = page.PageSheet.PageProps.PageWidth.Value;
    double height = page.PageSheet.PageProps.PageHeight.Value;
    // FitPageToShapes and RestorePinPositions bracket the render. RestorePinPositions takes no
    // page argument, so it relies on what PageLayoutHelper recorded during the fit and must follow
    // it.
    PageLayoutHelper.FitPageToShapes(page, true);
    PageSetup result = renderer.RenderPage(page);
    PageLayoutHelper.RestorePinPositions();
    page.PageSheet.PageProps.PageWidth.Value = width;
    page.PageSheet.PageProps.PageHeight.Value = height;
    return result;
  }

  /// <summary>
  /// Saves only the page at PageIndex as SVG. PageCount is not used.
  /// </summary>
  public static void SaveSvg(Stream stream, Aspose.Diagram.Saving.SVGSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }

    Aspose.Diagram.Page page = diagram.Pages[options.PageIndex];
    if (!options.ExportHiddenPage && page.PageSheet.PageProps.UIVisibility.Value == Aspose.Diagram.UIVisibilityValue.Hidden)
    {
      return;
    }

    // adjn is given the custom line pattern flag before the renderer is built, and the SVG format
    // after SetSaveFormat.
    diagram.adjn(options.IsSavingCustomLinePattern);
    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, options);
    renderer.SetSaveFormat(Aspose.Diagram.SaveFileFormat.Svg);
    diagram.adjn(Aspose.Diagram.FileFormatType.SVG);
    PageSetup pageSetup = renderer.RenderPageByIndex(options.PageIndex);
    renderer.DrawHeaderFooter(pageSetup);
    SvgDiagramWriter svgWriter = new SvgDiagramWriter(options);
    svgWriter.Export(diagram, pageSetup, stream);
  }

  /// <summary>
  /// Writes the selected pages as SWF. Each PageSetup goes through ScalingVisitor before gnh, and
  /// gni is called once after the loop.
  /// </summary>
  public static void SaveSwf(Stream stream, Aspose.Diagram.Saving.SWFSaveOptions options, Aspose.Diagram.Diagram diagram)
  {
    if (options.PageIndex >= diagram.Pages.Count)
    {
      DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231435544), new string[]
      {
      options.PageIndex.ToString()
      }));
    }

    DiagramPageRenderer renderer = new DiagramPageRenderer(diagram, options);
    RecordInfo recordInfo = CreateRecordInfo(diagram);
    SwfSettings settings = new SwfSettings();
    settings.vkj(options.ViewerIncluded);
    settings.vkt(false);
    // With ViewerIncluded, the viewer bytes are read from an embedded resource and a string from
    // StringTable is also passed to vki. The resource stream is disposed even if reading fails.
    if (options.ViewerIncluded)
    {
      Stream source = PlatformUtil.OpenEmbeddedResource(StringTable.GetString2(-231292456));
      try
      {
        settings.vki(DataConversionHelper.ReadAllBytes(source));
        settings.vki(StringTable.GetString2(-231292482));
      }
      finally
      {
        if (source != null)
        {
          source.Dispose();
        }
      }
    }

    SwfDocumentWriter swfWriter = new SwfDocumentWriter(stream, recordInfo, settings);
    for (int i = 0; (i + options.PageIndex) < diagram.Pages.Count && i < options.PageCount; i++)
    {
      if (diagram.Pages[i + options.PageIndex].Background != Aspose.Diagram.BOOL.True || !options.SaveForegroundPagesOnly)
      {
        PageSetup pageSetup = renderer.RenderPageByIndex(i + options.PageIndex);
        renderer.DrawHeaderFooter(pageSetup);
        pageSetup.Apply(new ScalingVisitor());
        swfWriter.gnh(pageSetup);
      }
    }

    swfWriter.gni();
  }

  /// <summary>
  /// Builds the RecordInfo used by the XPS and SWF exports from the diagram's document properties,
  /// with one StringTable string used for two of its fields.
  /// </summary>
  private static RecordInfo CreateRecordInfo(Aspose.Diagram.Diagram diagram)
  {
    RecordInfo recordInfo = new RecordInfo();
    recordInfo.SetTemplate(diagram.DocumentProps.Category);
    recordInfo.SetCompany(StringTable.GetString2(-231292542));
    recordInfo.SetCategory(diagram.DocumentProps.Desc);
    recordInfo.SetTitle(StringTable.GetString2(-231292542));
    recordInfo.SetManager(diagram.DocumentProps.Keywords);
    recordInfo.SetDescription(diagram.DocumentProps.Creator);
    recordInfo.SetHyperlinkBase(diagram.DocumentProps.BuildNumberEdited);
    recordInfo.SetSubject(diagram.DocumentProps.Subject);
    recordInfo.SetAuthor(diagram.DocumentProps.Title);
    recordInfo.SetModified(diagram.DocumentProps.TimeCreated);
    recordInfo.SetCreated(diagram.DocumentProps.TimePrinted);
    recordInfo.SetPrinted(diagram.DocumentProps.TimeEdited);
    return recordInfo;
  }
}
