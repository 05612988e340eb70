/*
 * Builds a list of glyph records from either a string or existing layout nodes. Each record is
 * tagged with its character's joining type and Unicode block index. Both constructors fill the
 * list first, then call Initialize, which stores the metrics and resets direction and vertical
 * extents. ToGlyphData turns each record back into a LayoutRun2, using the stored metrics as the
 * font source.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable

#pragma warning disable CS1591, CS0419, CS0105, CS1573, CS1570, CS0067, CS8618, CS0169, CS0649, CS3001

internal sealed class GlyphRunBuilder2
{
  private ITextMetrics fontSource;
  private bool isRightToLeft;
  private ushort ascender;
  private ushort descender;
  private GlyphIndexTable2 renderStyle;
  private readonly List<ChunkHeader> glyphs = new List<ChunkHeader>();

  /// <summary>
  /// Each character's mapped-parts count from the current font map is passed as both the first and
  /// the last ChunkHeader argument.
  /// </summary>
  internal GlyphRunBuilder2(string text, ITextMetrics metrics)
  {
    foreach (char ch in text)
    {
      JoiningType processCode = JoiningTypes.GetJoiningType(ch);
      byte? columnCode = UnicodeBlockLookup.GetUnicodeBlockIndex(ch);
      int mappedColumn = metrics.GetFontFamily().GetPartsFromCurrentMap().RetrieveColumnByStringTerm(ch).GetMappedPartsCount();
      this.glyphs.Add(new ChunkHeader(mappedColumn, processCode, columnCode, (int) ch, (List<ILayoutNode>) null, mappedColumn));
    }
    this.Initialize(metrics);
  }

  /// <summary>
  /// Node offsets, order and level are carried over from the input nodes rather than recomputed
  /// from the font.
  /// </summary>
  internal GlyphRunBuilder2(List<ILayoutNode> nodes, ITextMetrics metrics)
  {
    foreach (ILayoutNode node in nodes)
    {
      JoiningType processCode = JoiningTypes.GetJoiningType(node.GetCharCode());
      byte? columnCode = UnicodeBlockLookup.GetUnicodeBlockIndex((ushort) node.GetCharCode());
      this.glyphs.Add(new ChunkHeader(node.GetOffset(), processCode, columnCode, node.GetCharCode(), (List<ILayoutNode>) null, node.GetOrder(), node.GetLevel()));
    }
    this.Initialize(metrics);
  }

  /// <summary>
  /// Sets fontSource, which ToLayoutNode depends on. renderStyle is not touched here and stays null
  /// until SetRenderStyle is called.
  /// </summary>
  private void Initialize(ITextMetrics metrics)
  {
    this.fontSource = metrics;
    this.SetIsRightToLeft(false);
    this.SetAscender((ushort) 0);
    this.SetDescender((ushort) 0);
  }

  /// <summary>
  /// Returns the internal list itself, so callers' changes alter the builder's glyphs.
  /// </summary>
  public List<ChunkHeader> GetGlyphs() => this.glyphs;

  public List<ILayoutNode> ToGlyphData() => this.glyphs.Select<ChunkHeader, ILayoutNode>(new Func<ChunkHeader, ILayoutNode>(this.ToLayoutNode)).ToList<ILayoutNode>();

  public ChunkHeader GetGlyph(int index) => this.glyphs[index];

  internal int GetGlyphCount() => this.glyphs.Count;

  internal bool GetIsRightToLeft() => this.isRightToLeft;

  internal void SetIsRightToLeft(bool value) => this.isRightToLeft = value;

  internal ushort GetAscender() => this.ascender;

  internal void SetAscender(ushort value) => this.ascender = value;

  internal ushort GetDescender() => this.descender;

  internal void SetDescender(ushort value) => this.descender = value;

  internal ITextMetrics GetFontSource() => this.fontSource;

  internal GlyphIndexTable2 GetRenderStyle() => this.renderStyle;

  internal void SetRenderStyle(GlyphIndexTable2 value) => this.renderStyle = value;

  private ILayoutNode ToLayoutNode(ChunkHeader glyph) => (ILayoutNode) new LayoutRun2(glyph.GetDepth(), glyph.GetTag(), this.fontSource, glyph.GetEntries(), glyph.GetIndex(), (float) glyph.GetContext().GetX(), (float) glyph.GetContext().GetY(), glyph.GetCount());
}
