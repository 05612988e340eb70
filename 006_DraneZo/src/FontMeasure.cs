/*
 * Measures text widths and font metrics for one font object at a set size, style and
 * capitalization, scaling the font's design values through GetScaledAdvance. The constructor
 * caches three scaled metrics and, for small caps, a ratio that MeasureChar, MeasureRange and
 * MeasureSubstring apply to lowercase text after upper-casing it. MeasureString uses the font's
 * own advance for Normal capitalization and otherwise goes through run-by-run measuring.
 * MeasureKerning folds entries from the font's VisibleItems into one scaled value. Equality and
 * hashing cover all eight fields.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class FontMeasure: ITextMetrics {
  
  private IDocumentStyle font;
  
  private float fontSize;
  
  private FontStyle3 style;
  
  private float scaledTop;
  
  private float scaledRight;
  
  private float scaledGap;
  
  private Capitalization capitalization;
  
  
  
  private float smallCapsScale;
  
  
  /// <summary>
  /// The metrics object is required; the three scaled values are computed once here from the size
  /// passed in.
  /// </summary>
  public FontMeasure(float size, FontStyle3 fontStyle, IDocumentStyle metrics, Capitalization caps) {
    
    if ((metrics == null)) {
      throw new System.ArgumentNullException(StringDecoder2.GetString(1580362316));
    }
    
    font = metrics;
    
    fontSize = size;
    
    style = fontStyle;
    
    scaledTop = font.GetScaledAdvance(font.GetTop(), fontSize);
    
    scaledRight = font.GetScaledAdvance(font.GetRight(), fontSize);
    
    scaledGap = font.GetScaledAdvance(font.GetLineGap(), fontSize);
    
    capitalization = caps;
    
    
    // smallCapsScale is only assigned in this branch; with any other capitalization it keeps its
    // default 0, which the measuring methods never read because they use it only under SmallCaps.
    if ((caps == Capitalization.SmallCaps)) {
      
      float capHeight = GlyphMetrics4.MeasureCapHeight(font)*1000;
      
      float xHeight = GlyphMetrics4.MeasureXHeight(font)*1000;
      
      
      // A zero height would make the ratio meaningless or divide by zero, so the scale falls back
      // to 1 and the early return skips the division.
      if (((capHeight == 0f) 
                  || (xHeight == 0f))) {
        
        smallCapsScale = 1f;
        
        return;
      }
      
      // The x-height is raised by 10 percent before the ratio; for example a cap height of 700 and
      // an x-height of 500 give 550 / 700, about 0.786.
      xHeight = (xHeight 
                  + (0.1f * xHeight));
      
      
      smallCapsScale = (xHeight / capHeight);
    }
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public IFontMetrics GetFontFamily() {
    return font;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public FontStyle3 GetLineSpacing() {
    return style;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public bool GetIsBold() {
    return ((style & FontStyle3.Bold) 
                == FontStyle3.Bold);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public bool GetIsItalic() {
    return ((style & FontStyle3.Italic) 
                == FontStyle3.Italic);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public Capitalization GetAlignment() {
    return capitalization;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetAscent() {
    return smallCapsScale;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public string GetFontName() {
    return font.GetFontName();
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetDescent() {
    return fontSize;
  }
  
  /// <summary>
  /// Only fontSize changes; scaledTop, scaledRight and scaledGap keep the values computed from the
  /// constructor's size, and the equality and hash results change with it.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public void SetDescent(float value) {
    fontSize = value;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetLeading() {
    return scaledTop;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetWidth() {
    return scaledRight;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetHeight() {
    // Sum of the two cached scaled values scaledTop and scaledRight; MeasureSize uses it as the
    // height.
    return (scaledTop + scaledRight);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetMinWidth() {
    return scaledGap;
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetMaxWidth() {
    // Unlike the cached values, this and the following metrics are scaled on each call with the
    // current fontSize.
    return GetFontFamily().GetScaledAdvance((GetFontFamily().GetFlags() * 1), (fontSize * 1));
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetMinHeight() {
    return GetFontFamily().GetScaledAdvance((GetFontFamily().GetMaxY() * 1), (fontSize * 1));
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetMaxHeight() {
    return GetFontFamily().GetScaledAdvance((GetFontFamily().GetAscent() * 1), (fontSize * 1));
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float? GetOptionalSize() {
    // Returns null when the font gives no value, so callers must handle an absent metric.
    short? a = GetFontFamily().GetOptionalGlyphCode();
    
    if ((!a.HasValue == true)) {
      return null;
    }

    return GetFontFamily().GetScaledAdvance(a.Value, fontSize);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float? GetOptionalMetric() {
    short? a = GetFontFamily().GetOptionalMetric();
    
    if ((!a.HasValue == true)) {
      return null;
    }

    return GetFontFamily().GetScaledAdvance(a.Value, fontSize);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public float GetBaseline() {
    return GetFontFamily().GetScaledAdvance((GetFontFamily().GetStemH() * 1), (fontSize * 1));
  }
  
  


  public float MeasureChar(char ch)
  {
    // A lowercase char in small caps is measured as its invariant uppercase form and then
    // multiplied by smallCapsScale.
    if ((capitalization == Capitalization.SmallCaps) && char.IsLower(ch))
    {
      char upper = char.ToUpperInvariant(ch);
      return font.GetCharAdvance(upper, fontSize) * 1000f * smallCapsScale / 1000f;
    }
    return font.GetCharAdvance(ch, fontSize);
  }

  public float MeasureRange(int glyphIndex, int charCode)
  {
    // The range check keeps the cast to char from truncating code points above the basic plane;
    // those, and all other cases, are measured by glyph index.
    if ((capitalization == Capitalization.SmallCaps) && charCode <= 0xFFFF && char.IsLower((char)charCode))
    {
      char upper = char.ToUpperInvariant((char)charCode);
      return font.GetCharAdvance(upper, fontSize) * 1000f * smallCapsScale / 1000f;
    }
    return font.GetIndexAdvance(glyphIndex, fontSize);
  }
  
  public float MeasureString(string text) {
    
    // Any capitalization other than Normal needs per-run case handling, so the whole string goes
    // through MeasureSubstring.
    if ((capitalization != Capitalization.Normal)) {
      
      return MeasureSubstring(text, 0, text.Length);
    }

    return font.GetAdvance(text, fontSize);
  }
  
  public float MeasureSubstring(string text, int start, int length) {
    if (capitalization == Capitalization.Normal)
      return font.GetAdvance(text, start, length, fontSize);
    float total = 0.0f;
    // The text is split into runs. Uppercase or non-letter runs keep their width, and lowercase
    // runs are upper-cased, and scaled in small caps. Sums build up in thousandths and are divided back once at
    // the end.
    TextRunEnumerator runs = new TextRunEnumerator(text.Substring(start, length));
    while (runs.MoveNext())
    {
      // Only lowercase runs are upper-cased; the scale is applied just for SmallCaps, so other
      // non-Normal modes get full uppercase widths.
      if (!runs.Current.IsLowerCase())
      {
        total += font.GetAdvance(runs.Current.GetText(), fontSize) * 1000f;
      }
      else
      {
        float width = font.GetAdvance(runs.Current.GetText().ToUpperInvariant(), fontSize);
        width *= 1000f;
        if (capitalization == Capitalization.SmallCaps)
          width *= smallCapsScale;
        total += width;
      }
    }
    return total / 1000f;
  }
  
  
  
  public System.Drawing.SizeF MeasureSize(string text) {
    
    return new System.Drawing.SizeF(MeasureString(text), GetHeight());
  }
  
  public float MeasureKerning(ushort first, ushort second) {
    
    // The selector looks up a mapping for the ordered pair of codes in each entry; entries without
    // one are skipped.
    return CombineEntries((EntryTable2.EntryRecord entry) => {return entry.TryGetMapping(first, second);});
  }
  
  
  public System.Collections.Generic.List<ILayoutNode> MeasureAll(System.Collections.Generic.List<ILayoutNode> nodes) {
    
    SegmentBuilder builder = new SegmentBuilder(this);
    
    return builder.Build(nodes);
  }

  /// <summary>
  /// A deleted entry replaces the running total, a visible one keeps the larger value, and any
  /// other adds; for example 10 then 5 added give 15, a visible 12 leaves 15, and at size 12 with
  /// GetLeft 1000 the result is 0.18.
  /// </summary>
  private float CombineEntries(System.Func<EntryTable2.EntryRecord, short?> selector) {

    int total = 0;
    
    foreach (EntryTable2.EntryRecord entry in font.VisibleItems()) {

      short? value = selector(entry);
      
      if (value == null) {
        continue;
      }
      
      if (entry.GetDeleted()) {
        total = value.Value;
      } else {
        if (entry.GetVisible()) {
          if ((total < value.Value)) {
            total = value.Value;
          }
        } else {
          total += value.Value;
        }
      }
    }

    // The integer total is converted by the font size over the font's GetLeft value, so an empty
    // sequence yields 0.
    return ((total 
                * fontSize) 
                / GetFontFamily().GetLeft());
  }
  
  protected bool IsEquivalentTo(FontMeasure other) {
    
    return (((((((object.Equals(font, other.font) 
                && fontSize.Equals(other.fontSize)) 
                && (style == other.style)) 
                && scaledTop.Equals(other.scaledTop)) 
                && scaledRight.Equals(other.scaledRight)) 
                && scaledGap.Equals(other.scaledGap)) 
                && (capitalization == other.capitalization)) 
                && smallCapsScale.Equals(other.smallCapsScale));
  }
  
  
  public override bool Equals(object obj) {
    
    FontMeasure other = (obj as FontMeasure);
    
    if ((other == null)) {
      return false;
    }

    // A reference match returns early, before the field-by-field comparison.
    if ((this == other)) {
      return true;
    }
     
    return IsEquivalentTo(other);
  }
  
  public override int GetHashCode() {
    int hash = 0;
    
    if ((font != null)) {
      hash = font.GetHashCode();
    }

    // Combines the same fields IsEquivalentTo compares, multiplying by 397 between XORs, so equal
    // objects hash alike.
    return ((((((((((((((hash * 397) ^ fontSize.GetHashCode()) * 397) ^ ((int)(style))) * 397) 
                ^ scaledTop.GetHashCode()) * 397) 
                ^ scaledRight.GetHashCode()) * 397) 
                ^ scaledGap.GetHashCode()) * 397) 
                ^ ((int)(capitalization))) * 397) 
                ^ smallCapsScale.GetHashCode());
  }
}
