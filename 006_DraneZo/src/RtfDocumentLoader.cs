/*
 * Converts an RTF stream into document pages. LoadRtf reads the stream into sections, and
 * BuildPages lays each section's paragraphs and then its pictures top-down on fixed-size pages,
 * starting a new page whenever an item would cross the bottom margin. CreateTextBlock and
 * CreateImage build the positioned items, using the section's offsets and the document's font
 * table and colour palette. The finished page list is handed to
 * PdfConversionHelper.SaveDocumentPages.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;

internal sealed class RtfDocumentLoader : PdfHtmlRenderer
{
  public static void LoadRtf(DraneZo.Document document, Stream stream, DraneZo.RtfLoadOptions options)
  {
    // Page size is 595.28 by 841.89 points (A4), with 72-point margins on every side, in portrait.
    PdfConversionHelper.SaveDocumentPages((IList<SizedItem>)RtfDocumentLoader.BuildPages(new RtfReader().ReadDocument(stream), 595.28f, 841.89f, 72f, 72f, 72f, 72f, false), document, options);
  }

  private static List<SizedItem> BuildPages(SectionState docInput,float defaultWidth,float defaultHeight,float marginLeft,float marginRight,float marginTop,float marginBottom,bool landscape)
  {
    List<SizedItem> pages = new List<SizedItem>();
    SizedItem page = new SizedItem(defaultWidth, defaultHeight);
    // With the defaults the content area is 451.28 by 697.89 points, and this width is what text
    // blocks wrap against.
    SizeF contentSize = new SizeF(defaultWidth - marginLeft - marginRight, defaultHeight - marginTop - marginBottom);
    // Y runs downward from the top margin, so with the defaults the first item starts at 841.89 -
    // 72 = 769.89.
    float currentY = defaultHeight - marginTop;
    foreach (RenderState section in docInput.GetItems())
    {
      foreach (NamedPayload paragraph in section.GetBlocks())
      {
        TextBlock text = RtfDocumentLoader.CreateTextBlock(docInput.GetStyles(), new PointF(marginLeft, currentY), contentSize, section, paragraph);
        // An item is kept on the current page only if its bottom stays strictly above the bottom
        // margin; otherwise the page is closed.
        if (currentY - text.GetSize().Height > marginBottom)
        {
          page.AddChild(text);
          currentY -= text.GetSize().Height;
        }
        else
        {
          // The overflowing item is rebuilt at the new page's top because its position was
          // computed for the old Y. It is then added even if it is taller than a whole page.
          pages.Add(page);
          page = new SizedItem(defaultWidth, defaultHeight);
          currentY = defaultHeight - marginTop;
          text = RtfDocumentLoader.CreateTextBlock(docInput.GetStyles(), new PointF(marginLeft, currentY), contentSize, section, paragraph);
          page.AddChild(text);
          currentY -= text.GetSize().Height;
        }
      }
      // Pictures are placed after all of the section's paragraphs, not interleaved with them, and
      // pictures that CreateImage rejects take no space.
      foreach (Payload picture in section.GetNotes())
      {
        EditableImage image = RtfDocumentLoader.CreateImage(docInput.GetStyles(), new PointF(marginLeft, currentY), contentSize, section, picture);
        if (image != null)
        {
          if (currentY - image.GetSize().Height > marginBottom)
          {
            page.AddChild(image);
            currentY -= image.GetSize().Height;
          }
          else
          {
            pages.Add(page);
            page = new SizedItem(defaultWidth, defaultHeight);
            currentY = defaultHeight - marginTop;
            image = RtfDocumentLoader.CreateImage(docInput.GetStyles(), new PointF(marginLeft, currentY), contentSize, section, picture);
            page.AddChild(image);
            currentY -= image.GetSize().Height;
          }
        }
      }
    }
    // The last page is always added, so input with no sections still yields one empty page.
    pages.Add(page);
    return pages;
  }

  private static TextBlock CreateTextBlock(
    RtfHeader text,
    PointF position,
    SizeF fsizes,
    RenderState section1,
    NamedPayload paragraph1)
  {
    float fontSize = 0.0f;
    // The section's width and padding values, converted by TwipsToPoints, shift the block right
    // and down from the flow position.
    PointF location = new PointF(position.X + TwipConverter.TwipsToPoints(section1.GetWidth()), position.Y - TwipConverter.TwipsToPoints(section1.GetPadding()));
    TextFont font = null;
    CharFormat run = paragraph1.GetPayload();
    // Font-table entry 0 is the fallback. It is replaced only when the run names an index that is
    // below the table's count and is present as a key.
    ServerEntry metaRow = text.GetTiles()[0];
    int? fontMetricsIndex = run.GetFontIndex();
    if (fontMetricsIndex.HasValue)
    {
      fontMetricsIndex = run.GetFontIndex();
      if (fontMetricsIndex.Value < text.GetTiles().Count)
      {
        Dictionary<int, ServerEntry> dictionary = text.GetTiles();
        fontMetricsIndex = run.GetFontIndex();
        if (dictionary.ContainsKey(fontMetricsIndex.Value))
        {
          Dictionary<int, ServerEntry> tiles = text.GetTiles();
          fontMetricsIndex = run.GetFontIndex();
          metaRow = tiles[fontMetricsIndex.Value];
        }
      }
    }
    if (font == null)
    {
      string familyName = metaRow.GetUser();
      if (!string.IsNullOrEmpty(familyName))
        font = FontConfiguration.GetInstance().CreateFormat(metaRow.GetHost(), (float) run.GetFontSize(), RtfDocumentLoader.GetFontStyle(run));
    }
    // This fallback calls GetFont with a null run, so it uses entry 0 at size 12 with no bold,
    // italic or underline.
    if (font == null)
      font = RtfDocumentLoader.GetFont(text.GetTiles(), null);
    // fontSize starts at 0, so this takes the run's size unless that size is zero or negative.
    if (run.GetFontSize() > fontSize)
      fontSize = run.GetFontSize();
    ColorValue9 cfColor = RtfDocumentLoader.GetColor(text.GetPalette(), run);
    ServiceContainer4 services = new ServiceContainer4();
    // Width is measured with a standard font at the run's size, not with the font chosen above.
    double width = services.GetServices().GetFontManager().GetStandardFont(FontDescriptor4.Standard).MeasureText(PdfObjectFactory.CreateStringObjectFromText(paragraph1.GetName(), services), (double) fontSize);
    SizeF size = new SizeF((float) width, fontSize * 1.2f);
    if (width > fsizes.Width)
    {
      // This estimates the wrapped height in lines. For example, a width of 1000 against 451.28
      // gives Round(2.216) = 2, so (2 + 1) / 2 = 1.5, and the height becomes fontSize * 1.2 * 1.5.
      // The block is also moved down by that height.
      float num = ((float) System.Math.Round(width / fsizes.Width, 0) + 1f) / 2f;
      size = new SizeF(fsizes.Width, fontSize * 1.2f * num);
      location = new PointF(position.X + TwipConverter.TwipsToPoints(section1.GetWidth()),
        position.Y - TwipConverter.TwipsToPoints(section1.GetPadding()) - size.Height);
    }

    TextBlock tt = new TextBlock(location, StringDecoder2.GetString(1580947156), size, true);
    tt.SetDisplayText(paragraph1.GetName());
    tt.SetText(paragraph1.GetName());
    tt.SetAlignment(cfColor);
    tt.SetFont(font);
    tt.SetIsHighlighted(true);
    // The value passed here equals the single-line height, fontSize * 1.2.
    tt.SetOpacity(fontSize * 1.2f);
    return tt;
  }

  private static EditableImage CreateImage(
    RtfHeader coreText,
    PointF position,
    SizeF fsizes,
    RenderState section1,
    Payload picture)
  {
    // Missing or empty picture data yields null, and BuildPages then skips the picture.
    if (picture == null || picture.GetData() == null || picture.GetData().Length == 0)
      return null;
    // Metafile and unknown picture types are not decoded and also yield null; every other type
    // goes through System.Drawing.
    if (picture.GetHandler() != PictureType.Metafile && picture.GetHandler() != PictureType.Unknown)
    {
      using (MemoryStream memoryStream = new MemoryStream(picture.GetData()))
      {
        using (System.Drawing.Image image = System.Drawing.Image.FromStream(memoryStream))
        {
          // If the image reports no resolution, 96 dpi is assumed.
          float horizontalResolution = image.HorizontalResolution > 0.0f ? image.HorizontalResolution : 96f;
          float verticalResolution = image.VerticalResolution > 0.0f ? image.VerticalResolution : 96f;
          // Pixels are converted to points. For example, 960 pixels at 96 dpi gives 960 * 72 / 96
          // = 720 points.
          SizeF imageSize = new SizeF(image.Width * 72f / horizontalResolution, image.Height * 72f / verticalResolution);
          float horizontalOffset = TwipConverter.TwipsToPoints(section1.GetWidth());
          float verticalOffset = TwipConverter.TwipsToPoints(section1.GetPadding());
          // The image is anchored at the flow position plus the section offsets, and the caller
          // subtracts its height afterwards.
          return new EditableImage(new PointF(position.X + horizontalOffset, position.Y - verticalOffset), imageSize, picture.GetData());
        }
      }
    }
    else
      return null;
  }

  private static TextFont GetFont(Dictionary<int,ServerEntry> metaRows,CharFormat run)
  {
    // Entry 0 is used unless the run names a font index, and a named index is looked up directly.
    ServerEntry metaRow = metaRows[0];
    int fontSize = 12;
    if (run != null)
    {
      fontSize = run.GetFontSize();
      int? fontMetricsIndex = run.GetFontIndex();
      if (fontMetricsIndex.HasValue)
        metaRow = metaRows[run.GetFontIndex().Value];
    }
    return FontConfiguration.GetInstance().CreateFormat(metaRow.GetHost(), (float) fontSize, RtfDocumentLoader.GetFontStyle(null));
  }

  private static ColorValue9 GetColor(List<Color> colorMap,CharFormat run)
  {
    if (colorMap.Count == 0)
      return ColorValue9.Black;
    // An index at or beyond the palette's end falls back to the first colour, and an empty palette
    // gives black.
    Color colorRef = run.GetColorIndex() >= colorMap.Count ? colorMap[0] : colorMap[run.GetColorIndex()];
    return ColorValue9.FromDrawingColor(colorRef);
  }

  private static FontStyle GetFontStyle(CharFormat run)
  {
    // A null run, or a run with no flags set, gives the regular style (0); otherwise bold, italic
    // and underline are combined as flags.
    FontStyle fontStyle = 0;
    if (run == null)
      return fontStyle;
    if (run.IsBold())
      fontStyle |= FontStyle.Bold;
    if (run.IsItalic())
      fontStyle |= FontStyle.Italic;
    if (run.IsUnderline())
      fontStyle |= FontStyle.Underline;
    return fontStyle;
  }
}
