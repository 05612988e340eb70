/*
 * Copies glyph outlines from a source PDF font into a target OpenType font, keyed by the Unicode
 * character that each character code from the cursor maps to. Process reads the codes through the
 * handler's encoding and looks up their Unicode values. A code with several values first goes to
 * MapAlternatives, which maps each value to its own glyph; other codes use their first value. When
 * the renderer is clipped, the encoder may replace that character. Both paths add a glyph record
 * only when the target's lookup for the character is missing or blank, so existing mappings are
 * kept.
 */
using System.Collections.Generic;
internal sealed class GlyphReplacer : IPipelineStep
{
  private readonly PdfFontWrapper font;
  private readonly OpenTypeFont targetFont;
  public GlyphReplacer(PdfFontWrapper font, OpenTypeFont targetFont)
  {
    this.font = font;
    this.targetFont = targetFont;
  }

  public bool Process(ITextCursor cursor, GlyphInfo[] glyphs, PageRenderer2 renderer, GlyphEncoder encoder)
  {
    // Work happens only when this lookup is non-null; either way Process returns true.
    if (font.__n3715800b10f2581ab62baa77() != null)
    {
      TextFontHandler handler = font.GetTextLayout() as TextFontHandler;
      foreach (uint code in handler.GetEncoding().bxpi(cursor))
      {
        List<int> unicodes = font.__n3715800b10f2581ab62baa77().ehdc().__n51d99cc93ba8c44149c15586(code);
        // Codes without any Unicode mapping contribute nothing.
        if (unicodes.Count == 0)
          continue;
        // If MapAlternatives returns true, it has already handled every value for this code; if it
        // returns false, the first value is used as a single character.
        if (unicodes.Count > 1 && MapAlternatives(unicodes, renderer))
          continue;
        // Characters outside the Basic Multilingual Plane cannot be stored under a single char,
        // unless the encoder assigns the code below.
        if (unicodes[0] > char.MaxValue && !renderer.IsClipped())
          continue;
        // In an unchecked context the cast keeps the low 16 bits, so 0x1F600 would become 0xF600;
        // this only happens on the clipped path, where AssignCode may still replace the character.
        char character = (char) unicodes[0];
        GlyphInfo glyph = handler.GetSpan((int) code);
        ShapeContainer shape = font.GetMetrics().__n9fb6c0d7dbe8a663769fabd7().__nd04cf4932fefe935aafe3d7d(glyph);
        if (shape != null)
        {
          if (renderer.IsClipped())
          {
            bool assigned;
            // The character is passed by ref, so the encoder can change which character the shape
            // is stored under.
            encoder.AssignCode(glyph, ref character, renderer.GetOutputFormat(), out assigned);
          }
          AddGlyphIfMissing(shape, character);
        }
      }
      return true;
    }
    return true;
  }
  /// <summary>
  /// All or nothing: every code must resolve to a shape and a glyph that is not missing or blank
  /// before anything is added to the target. Without a font program this is tried only for HTML
  /// output. Entries are keyed by glyph, so when two codes hit the same glyph the later code wins.
  /// </summary>
  private bool MapAlternatives(List<int> codes, PageRenderer2 renderer)
  {
    GlyphInfo glyph;
    bool noFontProgram = !font.HasFontProgram();
    if (noFontProgram)
    {
      if (renderer.GetOutputFormat() != DraneZo.SaveFormat.Html)
        return false;
    }
    Dictionary<GlyphInfo, GlyphEntry> entries = new Dictionary<GlyphInfo, GlyphEntry>(codes.Count);
    foreach (int code in codes)
    {
      // The glyph lookup path depends on whether the font has a font program.
      if (noFontProgram)
        glyph = font.GetGlyphForCode(code);
      else
        glyph = font.GetMetrics().Encoding().__n6c56795844fed1100412af61((uint) code);
      ShapeContainer shape = font.GetMetrics().__n9fb6c0d7dbe8a663769fabd7().__nd04cf4932fefe935aafe3d7d(glyph);
      if (shape == null || GlyphHelper.IsMissingOrBlank(glyph))
        return false;
      entries[glyph] = new GlyphEntry()
      {
        code = code,
        glyph = shape
      };
    }
    foreach (KeyValuePair<GlyphInfo, GlyphEntry> pair in entries)
    {
      GlyphEntry entry = pair.Value;
      char character = (char) entry.code;
      if (GlyphHelper.IsMissingOrBlank(targetFont.Encoding().__n7dd6a0aaf2d9bdce9a3cfea3(character)))
      {
        ushort glyphId = targetFont.AddGlyphRecord(entry.glyph);
        targetFont.Encoding().__n05e90b80aeaa85553735c909(glyphId, character);
      }
    }
    return true;
  }

  private sealed class GlyphEntry
  {
    public int code;
    public ShapeContainer glyph;
  }
  private void AddGlyphIfMissing(ShapeContainer shape, char character)
  {
    if (GlyphHelper.IsMissingOrBlank(targetFont.Encoding().__n7dd6a0aaf2d9bdce9a3cfea3(character)))
    {
      ushort glyphId = targetFont.AddGlyphRecord(shape);
      targetFont.Encoding().__n05e90b80aeaa85553735c909(glyphId, character);
    }
  }
}
