/*
 * Builds a TrueType-style FontFile2 from a glyph section of a document and wraps it as a
 * StyledFont. LoadFont checks the section's kind and detaches the glyph entries. It reads the font
 * matrix and bounding box, and if the box has no width or height it measures one from the glyphs.
 * When the measured height exceeds 2048 units, it rescales the matrix and writes it back. It then
 * creates a named empty font and sets its metrics. After that it adds a .notdef and one glyph per
 * usable code, recording each code's glyph index in the section. SetFontMetrics runs before
 * AddGlyphs, which reads font-wide values back from the same format object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Numerics;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Xml.Serialization;

internal sealed class FontBuilder2
{
  internal static readonly System.Collections.Generic.Dictionary<ushort, ushort> GlyphIndexMap = new System.Collections.Generic.Dictionary<ushort, ushort>();
  
  /// <summary>
  /// conversion from SVG font to TrueType format
  /// </summary>
  public static StyledFont LoadFont(ConfigSection section)
  {
    double[] bounds;
    double[] matrix;
    System.Drawing.Drawing2D.Matrix transform;
    double scale;
    string fontName;
    bool imageGlyphs;
    bool rescaled;
    // Only kinds 3 and 32 are accepted. Any other value throws before the section is changed.
    switch (section.GetInt(StringTable5.Lookup(-844776370)))
    {
      case 3:
      case 32:
        break;
      default:
        throw new System.ArgumentException(StringTable5.Lookup(-844230309));
    }
    // The first name key is preferred. The second is read only when TryGetText returns null for
    // the first.
    fontName = section.TryGetText(StringTable5.Lookup(-844877483));
    if (fontName == null)
    {
      fontName = section.GetText(StringTable5.Lookup(-845041339));
    }
    // This must run before the GetNode calls below. It moves the original glyph node under the
    // second key and leaves a new empty node under the first. glyphMap therefore starts empty and
    // is filled by AddGlyphs, while glyphs is the moved source node.
    imageGlyphs = FontBuilder2.DetachGlyphs(section);
    ConfigSection glyphs;
    ConfigSection glyphMap = section.GetNode(StringTable5.Lookup(-844877348));
    glyphs = section.GetNode(StringTable5.Lookup(-845041449));
    ValueList3 glyphList = section.GetList(StringTable5.Lookup(-844877449));
    section.GetNode(StringTable5.Lookup(-845041654));
    
    matrix = section.GetList(StringTable5.Lookup(-844877527)).ToDoubleArray();
    FlaggedNode descriptor = (FlaggedNode)section.GetEntryByName(StringTable5.Lookup(-845041425));
    bounds = section.GetList(StringTable5.Lookup(-844877500)).ToDoubleArray();
    // The fraction of the 2048-unit em that the tallest glyph fills after rescaling.
    double fill = 0.75;
    // The default scale maps the matrix's vertical scale into 2048-unit space. For example,
    // matrix[3] = 0.001 gives 2.048, and Abs drops any sign.
    scale = System.Math.Abs(matrix[3]) * 2048d;
    rescaled = false;
    // bounds holds xmin, ymin, xmax, ymax. Measuring happens only when the stored box has zero
    // xmax or ymax.
    if (bounds[2] == 0d || bounds[3] == 0d)
    {
      FontBuilder2.MeasureGlyphs(bounds, glyphs, imageGlyphs);
      if (bounds[3] > 2048d)
      {
        // Example: a measured ymax of 4096 gives scale 0.75 * 2048 / 4096 = 0.375, so 4096 * 0.375
        // = 1536 = 75% of 2048.
        scale = fill * 2048d / bounds[3];
        /*
        * Apply the same for the geometric transformation matrix (CTM))
        */
        transform = new System.Drawing.Drawing2D.Matrix((float)matrix[0], (float)matrix[1], (float)matrix[2], (float)matrix[3], (float)matrix[4], (float)matrix[5]);
        // System.Drawing's Multiply defaults to Prepend order. Only the four linear elements are
        // divided by scale, and translation elements 4 and 5 stay unchanged. With scale 0.375,
        // each linear element grows by about 2.667.
        transform.Multiply(new System.Drawing.Drawing2D.Matrix(1.0f / ((float)scale), 0.0f, 0.0f, 1.0f / ((float)scale), 0.0f, 0.0f));
        
        matrix[0] = transform.Elements[0];
        matrix[1] = transform.Elements[1];
        matrix[2] = transform.Elements[2];
        matrix[3] = transform.Elements[3];
        matrix[4] = transform.Elements[4];
        matrix[5] = transform.Elements[5];
        // The adjusted matrix is stored back under the key it was read from. The section therefore
        // holds the rescaled matrix after loading. The rescaled flag later makes glyph metrics use
        // an extra factor of 2048, and it skips the divide-by-1000 for image glyphs.
        ValueList3 scaledMatrix = new ValueList3(matrix, section.IsDirty());
        section.SetEntryByName(StringTable5.Lookup(-844877527), (DocumentItem)scaledMatrix);
        rescaled = true;
      }
    }
    // Normalizes the box so indices 0 and 1 hold the smaller x and y, whatever order the source or
    // measurement produced.
    if (bounds[0] > bounds[2])
    {
      double swapX = bounds[0];
      bounds[0] = bounds[2];
      bounds[2] = swapX;
    }
    if (bounds[1] > bounds[3])
    {
      double swapY = bounds[1];
      bounds[1] = bounds[3];
      bounds[3] = swapY;
    }
    /* ############################ */
    /* FONT SECTION */
    /* Start building the TrueType font. */
    FontFile2 font = FontBuilder2.CreateFontFile(fontName);
    // This must come before AddGlyphs, because the .notdef and empty glyphs take the font-wide box
    // from the format object.
    FontBuilder2.SetFontMetrics(font, section, bounds, scale, imageGlyphs, rescaled);
    FontBuilder2.AddGlyphs(font, glyphList, glyphs, glyphMap, descriptor, scale, imageGlyphs, rescaled);
    return FontBuilder2.CreateFont(font, fontName);
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static FontFile2 CreateFontFile(string name)
  {
    FontFile2 font = (FontFile2)FontFile2.CreateEmpty();
    font.GetTables().GetSettingsTable().SetFlags(255);
    font.SetDescription(name);
    font.GetTables().GetNameTable().SetName(NameTable5.NameId.FontSubfamily, name);
    font.GetTables().GetNameTable().SetName(NameTable5.NameId.UniqueSubfamily, name);
    font.GetTables().GetNameTable().SetName(NameTable5.NameId.FullName, name);
    font.GetTables().GetNameTable().SetName(NameTable5.NameId.FontFamily, name);
    return font;
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static void SetFontMetrics(FontFile2 font, ConfigSection section, double[] bounds, double scale, bool imageGlyphs, bool rescaled)
  {
    // For image glyphs in a font that was not rescaled, the factor is scale / 1000. In every other
    // case it is scale itself. Example: scale 2.048 with image glyphs gives 0.002048, so a ymax of
    // 800 becomes an ascent of about 1.64.
    double factor = scale;
    if (imageGlyphs)
    {
      if (!rescaled)
      {
        factor /= 1000d;
      }
    }
    double ascent = bounds[3] * factor;
    double descent = bounds[1] * factor;
    // Units per em are fixed at 2048, the same figure used to derive scale.
    font.GetFormat().SetDivisor(2048u);
    font.GetFormat().SetRate(ascent);
    font.GetFormat().SetRatio(descent);
    font.GetFormat().SetRateView(ascent);
    font.GetFormat().SetRatioView(descent);
    font.GetTables().GetHorizontalHeader().SetAscender((ushort)ascent);
    // The descender takes the absolute value before the unsigned cast, so a negative minimum y is
    // stored as its magnitude.
    font.GetTables().GetHorizontalHeader().SetDescender((ushort)System.Math.Abs(descent));
    font.GetTables().GetHeadTable().SetXMin((short)(bounds[0] * factor));
    font.GetTables().GetHeadTable().SetXMax((short)(bounds[2] * factor));
    font.GetTables().GetHeadTable().SetYMin((short)(bounds[1] * factor));
    font.GetTables().GetHeadTable().SetYMax((short)(bounds[3] * factor));
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static void AddGlyphs(FontFile2 font, ValueList3 glyphList, ConfigSection glyphs, ConfigSection glyphMap, FlaggedNode descriptor, double scale, bool imageGlyphs, bool rescaled)
  {
    ushort width;
    int code;
    BoundsRect2 fontBounds;

    NamedKey key;
    GlyphMetrics notdef;
    FontMetrics4 metrics;
    GlyphMetrics glyph;
    ushort glyphIndex;
    // Holds the decimal text of every code already added, so a repeated code is skipped.
    var added = 
      new System.Collections.Generic.SortedDictionary<string, string>
      ();
    /* ################################ */
    /* NOTDEF */
    /* Add a .notdef to the font, with metrics from the font-wide bounding box. */
    notdef = FontBuilder2.CreateNotdefGlyph(glyphList, glyphs, font, scale, imageGlyphs);
    if (notdef == null)
    {
      fontBounds = font.GetFormat().GetQuantity();
      /* ################### */
      /* Find the width value to use for the .notdef. */
      metrics = font.GetFormat();
      // Width is the box's right edge minus one, capped at units per em, and 600 when that comes
      // to zero. Example: right 1200.5 gives 1199, and right 3000 with divisor 2048 gives 2048.
      // Height is the bottom edge minus one, or units per em when the bottom is not positive.
      width = fontBounds.GetRight() > 0d ? (ushort)(fontBounds.GetRight() - 1d) : (ushort)0;
      if (width > metrics.GetDivisor())
      {
        width = (ushort)metrics.GetDivisor();
      }
      if (width == 0)
      {
        width = 600;
      }
      ushort height = fontBounds.GetBottom() > 0d ? (ushort)(fontBounds.GetBottom() - 1d) : (ushort)metrics.GetDivisor();
      notdef = GlyphBuilder.CreateRectangle(width, height);
    }
    // The glyph table is emptied before the .notdef is added. The map entry on the following line
    // records that glyph as index 0.
    font.GetTables().GetGlyphTable().Clear();
    font.AddGlyph(notdef);
    glyphMap.SetEntry(new NamedKey(StringTable5.Lookup(-844715107)), new IntegerValue(0));
    foreach (DocumentItem item in glyphs.GetEntries().Keys())
    {
      // Each key of the glyph node is read as an integer glyph code, so every key must be an
      // IntegerValue.
      code = ((IntegerValue)item).GetInt();
      
      key = new NamedKey(code.ToString());
      
      if (!added.ContainsKey(key.Name()))   // do not have duplicates
      {
        glyph = FontBuilder2.CreateGlyph(code, font, glyphs, scale, imageGlyphs, rescaled);
        if (glyph != null)
        {
          glyphIndex = font.AddGlyph(glyph);
          // The encoding maps the code to the new glyph index, and glyphMap records the same index
          // under the code's decimal text.
          font.GetEncoding().Map(glyphIndex, (ushort)code);
          glyphMap.SetEntry(key, new IntegerValue((int)glyphIndex));
          added.Add(key.Name(), key.Name());
          // Codes 1 to 31 and 127 are ASCII control characters. Mapping any of them sets the
          // descriptor's active flag.
          if (code > 0 && code < 32 || code == 127)
          {
            descriptor.SetIsActive(true);
          }
        }
      }
    }
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static GlyphMetrics CreateNotdefGlyph(ValueList3 glyphList, ConfigSection glyphs, FontFile2 font, double scale, bool imageGlyphs)
  {
    return null;
  }
  
  //
  // -------------------------------------------------------------------------
  //
  private static GlyphMetrics CreateGlyph(int code, FontFile2 font, ConfigSection glyphs, double scale, bool imageGlyphs, bool rescaled)
  {
    // The code doubles as the entry index. A missing shape returns null, and AddGlyphs then skips
    // the code.
    GlyphShape shape = (GlyphShape)glyphs.GetEntryByIndex(code);
    if (shape == null)
    {
      return null;
    }
    GlyphMetrics metrics = new GlyphMetrics();
    // In a rescaled font, shape coordinates are multiplied by 2048 on top of scale.
    double unitScale = 1d;
    if (rescaled)
    {
      unitScale = 2048d;
    }
    /* A glyph without extent gets the font-wide metrics, as the notdef does. */
    if (shape.X2 == 0 && 
        (shape.Start2 == 0 || shape.Right == 0) && 
        shape.Y == 0 &&
        (shape.Spacing == 0 || shape.Bottom == 0) &&
        !imageGlyphs)
    {
      BoundsRect2 fontBounds = font.GetFormat().GetQuantity()
      ;
      metrics.SetX((fontBounds.GetLeft() * scale));
      metrics.SetWidth((fontBounds.GetRight() - fontBounds.GetLeft()) * scale);
      metrics.SetY(fontBounds.GetTop() * scale);
      metrics.SetHeight((fontBounds.GetBottom() - fontBounds.GetTop()) * scale);
    }
    else
    {
      // These values include unitScale, unlike the font-wide branch above. Example: Y = 0.4, scale
      // 2.048 and unitScale 1 give a Y of 0.8192.
      metrics.SetX(shape.X() * System.Math.Abs(scale) * unitScale);
      metrics.SetWidth(shape.Start() * System.Math.Abs(scale) * unitScale);
      metrics.SetY(shape.Y * System.Math.Abs(scale) * unitScale);
      metrics.SetHeight(shape.Spacing * System.Math.Abs(scale) * unitScale);
    }
    /* ################### */
    /* If this is an embedded raster image, the outline is traced from the
       image, scaled accordingly. */
    if (shape.IsVisible())
    {
      // Per-axis trace scales divide by the shape transform's elements 0 and 3. Example: unitScale
      // 2048, scale 0.375 and element 0 = 100 give 7.68.
      double scaleX = unitScale * scale / shape.GetTransform().Elements[0];
      double scaleY = unitScale * scale / shape.GetTransform().Elements[3];
      byte[] pixels = BitmapHelper2.ToMonochromeBytes(shape.GetIcon());
      new ResourceTable2.ShortRecord
        (code, 0, 0, (short)shape.GetIcon().Width, (short)shape.GetIcon().Height, (short)(shape.X2 + shape.GetTransform().Elements[4]), (short)shape.GetTransform().Elements[5], 0, pixels);
      ShapeOutliner outliner = new ShapeOutliner(metrics, scaleX, scaleY);
      // The trace starts at the glyph's x plus the transform's x translation, and at the
      // transform's y translation.
      outliner.TraceOutline(shape.GetIcon(), (short)(shape.X2 + shape.GetTransform().Elements[4]), (short)shape.GetTransform().Elements[5]);
      // Finish runs after tracing, once the outliner has written into these metrics.
      metrics.Finish();
      outliner.GetPath().GetBounds();
      return metrics;
    }
    // ############# */
    // Convert SVG path to TT contours.
    if (shape is TaggedItem)
    {
      TaggedItem item = (TaggedItem)shape;
      // Text may not contain glyphs or may contain only space so glyph may not contain a path
      if (item.GetExtraData() != null)
      {
        FontBuilder2.AddPathContours(metrics, item, scale);
      }
      return metrics;
    }
    return null;
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static void AddPathContours(GlyphMetrics metrics, TaggedItem item, double scale)
  {
    /*
       Apply matrix to the path
    */
    var path = (System.Drawing.Drawing2D.GraphicsPath)item.GetExtraData().GetPath().Clone();
    // Only scale is applied, with no translation and no unitScale.
    path.Transform(new System.Drawing.Drawing2D.Matrix((float)scale, 0.0f, 0.0f, (float)scale, 0.0f, 0.0f));
    var builder = new GlyphBuilder(metrics);
    builder.AddPath(path);
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static StyledFont CreateFont(FontFile2 font, string fontName)
  {
    object[] spec = FontPatcher.ParseFontSpec(fontName);
    string family = (string)spec[0];
    System.Drawing.FontStyle style = (System.Drawing.FontStyle)spec[1];
    string variant = (string)spec[2];
    // The font is instantiated at size 1.0 with the style parsed from the font name.
    return FontPatcher.CreateFontInstance(font, 1.0f, style, null, false, false);
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static bool DetachGlyphs(ConfigSection section)
  {
    // The moved node and the fresh empty one share the original's dirty flag, and LoadFont reads
    // both afterwards.
    ConfigSection glyphs = section.GetNode(StringTable5.Lookup(-844877348));
    section.SetEntryByName(StringTable5.Lookup(-845041449), glyphs);
    section.SetEntryByName(StringTable5.Lookup(-844877348), new ConfigSection(glyphs.IsDirty()));
    /* ################# */
    /* See if the glyphs are images. */
    System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<DocumentItem, DocumentItem>> entries = (System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<DocumentItem, DocumentItem>>)glyphs.Entries.GetEnumerator();
    // One sample entry decides whether all glyphs are images: the second entry if there is one,
    // otherwise the first. A node with no entries counts as images.
    GlyphShape shape = null;
    if (entries.MoveNext())
    {
      shape = (GlyphShape)entries.Current.Value;
    }
    if (entries.MoveNext())
    {
      shape = (GlyphShape)entries.Current.Value;
    }
    if (shape == null)
    {
      return true;
    }
    // A visible sample means image glyphs, the same test CreateGlyph uses before tracing a bitmap.
    if (shape.IsVisible())
    {
      return true;
    }
    return false;
  }
  
  //
  // ---------------------------------------------------------------
  //
  private static void MeasureGlyphs(double[] bounds, ConfigSection glyphs, bool imageGlyphs)
  {
    double minX = 32767d;
    double minY = -32768d;
    double maxX = 0d;
    double maxY = 0d;
    foreach (DocumentItem key in glyphs.GetEntries().Keys())
    {
      GlyphShape shape = (GlyphShape)glyphs.GetEntry(key);
      // Path glyphs take their box from the path bounds and store it in the shape's fields.
      // CreateGlyph's empty-extent test reads those fields later.
      if (shape is TaggedItem && !imageGlyphs)
      {
        TaggedItem item = (TaggedItem)shape;
        if (item.GetExtraData() != null)  // might be a space glyph with no path
        {
          var rect = item.GetExtraData().GetBounds();
          item.X2 = rect.Left;
          item.Y = rect.Top;
          item.Right = rect.Right;
          item.Bottom = rect.Bottom;
          item.Start2 = rect.Right;
          if (maxX < rect.Right)
          {
            maxX = rect.Right;
          }
          if (maxY < rect.Bottom)
          {
            maxY = rect.Bottom;
          }
        }
      }
      else
      {
        // Images bigger than one pixel each way count at 2048 units per transform unit. Example: a
        // 50-pixel-wide icon with element 0 = 100 gives a width of 1024.
        if (shape.GetIcon().Width > 1 && shape.GetIcon().Height > 1)
        {
          double scaleX = 2048d / System.Math.Abs(shape.GetTransform().Elements[0]);
          double scaleY = 2048d / System.Math.Abs(shape.GetTransform().Elements[3]);
          double left = (float)(shape.X2 * scaleX);
          double top = (float)(shape.Y * scaleX);
          double width = (float)(shape.GetIcon().Width * scaleX);
          double height = (float)(shape.GetIcon().Height * scaleY);
          if (left < minX)
          {
            minX = left;
          }
          if (top < minY)
          {
            minY = top;
          }
          if (maxX < width)
          {
            maxX = width;
          }
          if (maxY < height)
          {
            maxY = height;
          }
        }
      }
    }
    // Only xmax and ymax are written back; bounds[0] and bounds[1] keep their stored values.
    bounds[2] = maxX;
    bounds[3] = maxY;
  }
}
