/// <summary>
/// Keeps the tables of one CFF face, each built in the constructor with this face as owner, plus a
/// glyph count, names, a style and a dirty flag. Names live as string IDs in gns: the sixth index
/// holds the glyph name and the fifth the charset name, with -1 meaning unset, in which case
/// GetCharName returns null. Setting a glyph name reuses an SID from the encoding's name-to-SID
/// map, or appends the ASCII name to the name index and stores 390 plus the new segment count, so a
/// name index that grows to 3 segments gives SID 393. LoadFontStyle reads a name back through the
/// encoding and derives fontStyle from it.
/// </summary>
internal sealed class CffFontFace : CffFont2
{
  private SegmentBuffer glyphCache;
  private WordTable stringIndex;
  private ByteMappingTables privateDict;
  private SegmentBuffer encodingTable;
  private RangeLookupTable charsetTable;
  private CffFont2[] subFonts;
  private Aspose.Font.Cff.CffFont cffFont;
  private int glyphCount;
  private string glyphName;
  private Aspose.Font.FontStyle fontStyle;
  private bool dirty;
  private string fontName;

  internal CffFontFace(Aspose.Font.Cff.CffFont cffFont, bool isSubset)
  {
    this.cffFont = cffFont;
    this.glyphCache = new SegmentBuffer(this);
    this.stringIndex = new WordTable();
    this.privateDict = new ByteMappingTables();
    this.encodingTable = new SegmentBuffer(this);
    this.charsetTable = new RangeLookupTable(this);
    this.fontStyle = default(Aspose.Font.FontStyle);
    base.gnw = this;

    base.gnx(this);
  }

  public SegmentBuffer GetGlyphCache()
  {
    return this.glyphCache;
  }

  internal void SetGlyphCache(SegmentBuffer newV)
  {
    glyphCache = newV;
  }

  internal void SetEncodingTable(SegmentBuffer newV)
  {
    encodingTable = newV;
  }

  internal void SetCharsetTable(RangeLookupTable newV)
  {
    charsetTable = newV;
  }

  public WordTable GetStringIndex()
  {
    return this.stringIndex;
  }

  public ByteMappingTables GetPrivateDict()
  {
    return this.privateDict;
  }

  public SegmentBuffer GetEncodingTable()
  {
    return this.encodingTable;
  }

  public RangeLookupTable GetCharsetTable()
  {
    return this.charsetTable;
  }

  public int GetGlyphCount()
  {
    return this.glyphCount;
  }

  public void SetGlyphCount(int value)
  {
    this.glyphCount = value;
  }

  internal string GetFontName()
  {
    return this.fontName;
  }

  internal void SetFontName(string value)
  {
    this.fontName = value;
  }

  internal string GetGlyphName()
  {
    return this.glyphName;
  }

  internal void SetGlyphName(string value)
  {
    this.RegisterGlyphName(value);
  }

  internal Aspose.Font.FontStyle GetFontStyle()
  {
    return this.fontStyle;
  }

  internal void LoadFontStyle()
  {
    // Define glyph name.
    if (this.gns.SixthIndex() != -1)
    {
      if (cffFont.Encoding is
        Aspose.Font.Cff.CffEncoding cffEncoding)
      {
        glyphName = cffEncoding.GetSidName(
          gny().SixthIndex());

        fontStyle = Aspose.Font.Font.mlf(glyphName);
      }
    }
  }

  private void RegisterGlyphName(string name)
  {
    byte[] encodedGlyphName = System.Text.Encoding.ASCII.GetBytes(name);
    var nameToSidIndex
      = (cffFont.Encoding as Aspose.Font.Cff.CffEncoding).GetNameToSidIndex();

    if (nameToSidIndex.ContainsKey(name))
    {
      gns.SetSixthIndex(
        nameToSidIndex[name]);
      glyphName = name;
    }
    else
    {
      var nameIndex = cffFont.mjo().eys();
      nameIndex.AppendSegment(encodedGlyphName);

      int customIndex = nameIndex.GetSegmentCount() - 1;

      gns.SetSixthIndex(390 + customIndex + 1);
      // The cached name is updated for new names here and for known names above.
      glyphName = name;
    }
  }

  internal string GetCharName()
  {
    if (gns.FifthIndex() != -1)
    {
      return (cffFont.Encoding as Aspose.Font.Cff.CffEncoding).GetSidName(gns.FifthIndex());
    }
    else
    {
      return null;
    }
  }

  internal void LoadCharset(string v)
  {
    gns.SetFifthIndex(CffFontUtil.GetStringId(cffFont, v));
  }

  internal CffFont2[] GetSubFonts()
  {
    return this.subFonts;
  }

  internal void SetSubFonts(CffFont2[] value)
  {
    this.subFonts = value;
  }

  internal Aspose.Font.Cff.CffFont GetCffFont()
  {
    return this.cffFont;
  }

  internal override void MarkDirty()
  {
    dirty = true;
  }

  internal override void ClearDirty()
  {
    dirty = false;
  }

  internal override bool IsDirty()
  {
    return this.dirty;
  }
}
