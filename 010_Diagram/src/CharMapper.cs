/*
 * Gives each glyph a compact output index as characters are asked for, keeping a char-to-index map
 * and a glyph-to-index map. Subsetting and BuildTable both read these maps. Write and WriteTo hand
 * the font and both maps to BinaryDocumentParser. When the font uses its alternate form and
 * kerning was requested, they pass only the font, to WriteSheetBytes. The maps only grow, so the
 * indices handed out so far stay valid for the subset that is written later.
 */
using System.Collections;
using System.IO;

internal sealed class CharMapper
{
  private readonly FontFace font;
  private bool useKerning;
  private readonly SortedObjectList charToIndex = new SortedObjectList();
  private readonly SortedObjectList glyphToIndex = new SortedObjectList();

  public CharMapper(FontFace ttfFont, bool usePredefinedCharWidths, bool useKerning)
  {
    this.font = ttfFont;
    this.useKerning = useKerning;
    if (ttfFont.UseAlternate() || usePredefinedCharWidths)
      this.FillPredefinedChars();
    else
      this.MapChar('\uFFFF');
  }

  public CharMapper(FontFace ttfFont, bool usePredefinedCharWidths)
    : this(ttfFont, usePredefinedCharWidths, false)
  {
  }

  /// <summary>
  /// A cached character returns at once. For a new character, the glyph comes from the font, and
  /// characters that share a glyph share one index.
  /// </summary>
  public int MapChar(char ch)
  {
    object obj = this.charToIndex[(int) ch];
    if (obj != null)
      return (int) obj;
    DimensionBox box = this.font.FontFace2().ryk(ch);
    // A zero Third() means no usable glyph, so the call returns -1 and caches nothing; a later
    // call for the same character repeats the lookup.
    if (box.Third() == (ushort) 0)
      return -1;
    obj = this.glyphToIndex[(int) box.Second()];
    int num;
    if (obj != null)
    {
      num = (int) obj;
      this.charToIndex.Insert((int) ch, (object) num);
    }
    else
    {
      // New indices are dense and follow first use: with three glyphs already mapped, the next new
      // glyph gets 3.
      num = this.glyphToIndex.GetCount();
      this.glyphToIndex.Insert((int) box.Second(), (object) num);
      this.charToIndex.Insert((int) ch, (object) num);
    }
    return num;
  }

  public void Write(Stream subset, bool embedKerning) => this.WriteTo(subset, embedKerning, false);

  [ConditionalWrite(true)]
  public void WriteTo(Stream subset, bool embedKerning, bool allowBigChars)
  {
    BinaryDocumentParser parser = new BinaryDocumentParser();
    if (this.font.UseAlternate() && this.useKerning)
      parser.WriteSheetBytes(this.font, subset);
    else
      parser.WriteDocument(this.font, this.charToIndex, this.glyphToIndex, subset, embedKerning, allowBigChars);
  }

  public Hashtable BuildTable() => new BinaryDocumentParser().BuildIndex(this.font, this.glyphToIndex, this.font.Size());

  public SortedObjectList GetCharToIndex() => this.charToIndex;

  public FontFace GetTable() => this.font;

  private void FillPredefinedChars()
  {
    // Runs lgi()/2 times, taking the start and end of each range from lgk() and lgj(); a value of
    // 6 gives 3 ranges, and both ends are included.
    int num1 = this.font.Layout().lgi() / 2;
    for (int index1 = 0; index1 < num1; ++index1)
    {
      int num2 = (int) this.font.Layout().lgk()[index1];
      int num3 = (int) this.font.Layout().lgj()[index1];
      for (int index2 = num2; index2 <= num3; ++index2)
      {
        char ch = (char) index2;
        DimensionBox box = this.font.FontFace2().ryk(ch);
        // In this mode the char map holds the Second() value itself, and the glyph map is left
        // untouched.
        this.charToIndex.Insert((int) ch, (object) box.Second());
      }
    }
  }
}
