/*
 * Measures a text node's bounds glyph by glyph. GetInputs splits the node's text into code points
 * on first call, treating a surrogate pair as one glyph, and caches the list. ComputeBounds
 * transforms each visible glyph's origin and unions the measured boxes, and GetBounds caches that
 * union. ComputeBounds reads only the cached list, so GetInputs must run first or the result is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;

internal sealed partial class TextBoundsNode : HandleWrapper2<TextNode5>
{
  private List<GlyphInfo2> glyphs;
  private RectangleF? cachedBounds;

  public override List<GlyphInfo2> GetInputs()
  {
    if (this.glyphs == null)
    {
      this.glyphs = new List<GlyphInfo2>();
      string nodeValue = this.GetTarget().NodeValue;
      for (int index = 0; index < nodeValue.Length; ++index)
      {
        if (char.IsSurrogatePair(nodeValue, index))
        {
          this.glyphs.Add(new GlyphInfo2(this, char.ConvertToUtf32(nodeValue, index)));
          // Skips the low surrogate already folded into the code point: "a" followed by one emoji
          // gives two glyphs, not three.
          ++index;
        }
        else
          this.glyphs.Add(new GlyphInfo2(this, (int) nodeValue[index]));
      }
    }
    return this.glyphs;
  }

  public RectangleF? ComputeBounds()
  {
    // A list that has not been built yet, or one with no glyphs, gives an empty rectangle rather
    // than null.
    if (this.glyphs == null || this.glyphs.Count == 0)
      return new RectangleF?(RectangleF.Empty);
    RectangleF? bounds = new RectangleF?();
    foreach (GlyphInfo2 letter in this.glyphs)
    {
      if (!letter.IsVisible || letter.IsZeroWidth())
        continue;
      IPathBuilder4 layer = ((IGraphicsFactory) this.GetHost().GetGraphicsFactory()).GetMatrix();
      layer.CurveTo(letter.OffsetX, letter.OffsetY);
      layer.Rotate(letter.Advance);
      if (letter.Scale != 1f || letter.Tracking != 1f)
        layer.LineTo(letter.Scale, letter.Tracking);
      string str;
      if (letter.Metrics().GetCapitalization() == Capitalization.SmallCaps)
      {
        // Small caps scale down only lowercase characters in the basic plane, and the text is
        // measured in upper case.
        if (letter.CodePoint <= ushort.MaxValue && char.IsLower((char) letter.CodePoint))
          layer.LineTo(letter.Metrics().GetSmallCapsScale(), letter.Metrics().GetSmallCapsScale());
        str = CharacterClassifier.CodePointToString(letter.CodePoint).ToUpper();
      }
      else
        str = CharacterClassifier.CodePointToString(letter.CodePoint);
      SizeF sizeF = letter.Metrics().MeasureString(str);
      PointF origin = new PointF(0.0f, 0.0f);
      // Moving the origin up by the ascent places the box's corner at the glyph's top instead of
      // its baseline.
      origin.Y -= letter.Metrics().GetAscent();
      PointF[] points = new PointF[1] { origin };
      layer.AddPoints(points);
      // The first box starts the union and later boxes grow it; if every glyph is skipped, bounds
      // stays null.
      bounds = !bounds.HasValue ? new RectangleF?(new RectangleF(points[0], sizeF)) : new RectangleF?(RectangleF.Union(bounds.Value, new RectangleF(points[0], sizeF)));
    }
    if (bounds.HasValue)
      bounds = new RectangleF?(UnitConverter.ToLogicalUnits(bounds.Value));
    return bounds;
  }

  [SpecialName]
  public override RectangleF GetBounds()
  {
    // A null from ComputeBounds is cached as Empty, so it is not computed again.
    this.cachedBounds = !this.cachedBounds.HasValue ? new RectangleF?(this.ComputeBounds() ?? RectangleF.Empty) : this.cachedBounds;
    return this.cachedBounds.Value;
  }

  public override FilterNode Clone()
  {
    TextBoundsNode copy = new TextBoundsNode(this.GetTarget(), this.GetHost());
    copy.cachedBounds = this.cachedBounds;
    // The clone shares the same glyph list instance, so a change to the list shows in both nodes.
    copy.glyphs = this.glyphs;
    return copy;
  }
}
