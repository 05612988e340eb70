/*
 * Prepares a change-event element for layout by filling its attribute table with a font name and a
 * font size, copying some of the parent's attributes, and attaching up to two named steps. It then
 * measures its content with that font. Initialize must run before ApplyFont, because ApplyFont
 * reads the font entries back from Attributes, casts them and parses the size as an integer. A
 * missing entry or a size that is not an integer makes ApplyFont fail. ApplyFont passes on
 * CurrentContext, which SetContext stores, and not its own parameter.
 */
using System;
using System.Collections;

internal sealed class ClassNameProvider : ChangeEvent
{
  public override string GetClassName() => StringTable2.GetString2(2122252701 /*0x7ECDBC5D*/);

  public void Reset()
  {
  }

  public override void SetContext(LayoutContext a) => this.CurrentContext = a;

  public override void Initialize()
  {
    // Base element setup runs first, so the parent link and attribute table exist before any
    // entries are added.
    InitializeElement(this);
    // The font name is filled in only when no entry exists yet. The value comes from
    // TextHelper.GetAttributeValue, and an empty result falls back to TextHelper.DefaultFontName.
    if (!this.Attributes.Contains((object) StringTable2.GetString2(2122287943 /*0x7ED62147*/)))
    {
      string imtFontName = TextHelper.GetAttributeValue(this, StringTable2.GetString2(2122287943 /*0x7ED62147*/));
      if (!StringMatcher.HasText(imtFontName))
      {
        FontNameAttribute fontName = new FontNameAttribute(TextHelper.DefaultFontName, this);
        fontName.Value = TextHelper.DefaultFontName;
        this.Attributes.Add((object) StringTable2.GetString2(2122287943 /*0x7ED62147*/), (object) fontName);
      }
      else if (StringMatcher.HasText(imtFontName))
      {
        FontNameAttribute fontName = new FontNameAttribute(imtFontName, this);
        fontName.Value = imtFontName;
        this.Attributes.Add((object) StringTable2.GetString2(2122287943 /*0x7ED62147*/), (object) fontName);
      }
    }
    // Font size follows the same pattern. The numeric DefaultFontSize is stored as a string, so
    // ApplyFont can parse every entry the same way.
    if (!this.Attributes.Contains((object) StringTable2.GetString2(2122288057 /*0x7ED621B9*/)))
    {
      string imtFontSize = TextHelper.GetAttributeValue(this, StringTable2.GetString2(2122288057 /*0x7ED621B9*/));
      if (!StringMatcher.HasText(imtFontSize))
      {
        FontSizeAttribute fontSize = new FontSizeAttribute(System.Convert.ToString(TextHelper.DefaultFontSize), this);
        fontSize.Value = System.Convert.ToString(TextHelper.DefaultFontSize);
        this.Attributes.Add((object) StringTable2.GetString2(2122288057 /*0x7ED621B9*/), (object) fontSize);
      }
      else if (StringMatcher.HasText(imtFontSize))
      {
        FontSizeAttribute fontSize = new FontSizeAttribute(imtFontSize, this);
        fontSize.Value = imtFontSize;
        this.Attributes.Add((object) StringTable2.GetString2(2122288057 /*0x7ED621B9*/), (object) fontSize);
      }
    }
    string imtList = StringTable2.GetString2(2122253898 /*0x7ECDD60A*/);
    // A parent entry is copied only when three conditions hold. Its key, formatted with the table
    // pattern, must be found in the list string (case flag true). It must not be the one excluded
    // key, unless the parent has the matching class name. This element must have no entry of its
    // own for that key, so local values win.
    foreach (DictionaryEntry entry in (IEnumerable) this.Parent.Attributes)
    {
      if (StringMatcher.ContainsText(imtList, string.Format(StringTable2.GetString2(2122260477 /*0x7ECEF0FD*/), entry.Key), true) && (!entry.Key.Equals((object) StringTable2.GetString2(2122287197 /*0x7ED61E9D*/)) || this.Parent.GetClassName().Equals(StringTable2.GetString2(2122315176 /*0x7EDC7B68*/))) && !this.Attributes.ContainsKey(entry.Key))
        this.Attributes.Add(entry.Key, entry.Value);
    }
    NamedStepBase step = (NamedStepBase) null;
    // Each named step is added only when TryGetStep hands back a non-null step.
    TextHelper.TryGetStep(this, StringTable2.GetString2(2122253983 /*0x7ECDD75F*/), out step);
    if (step != null)
      this.Attributes.Add((object) StringTable2.GetString2(2122253983 /*0x7ECDD75F*/), (object) step);
    step = (NamedStepBase) null;
    TextHelper.TryGetStep(this, StringTable2.GetString2(2122276467 /*0x7ED338F3*/), out step);
    if (step != null)
      this.Attributes.Add((object) StringTable2.GetString2(2122276467 /*0x7ED338F3*/), (object) step);
  }

  public override void ApplyFont(LayoutContext a)
  {
    ApplyContext(this, this.CurrentContext);
    // The size string is parsed to an int both for the font size and for MeasureWidth. The font is
    // disposed right after the width is measured.
    using (System.Drawing.Font measureFont = new System.Drawing.Font((this.Attributes[(object) StringTable2.GetString2(2122287943 /*0x7ED62147*/)] as FontNameAttribute).Value, (float) System.Convert.ToInt32((this.Attributes[(object) StringTable2.GetString2(2122288057 /*0x7ED621B9*/)] as FontSizeAttribute).Value)))
      this.ContentWidth = TextHelper.MeasureWidth(this.Content, System.Convert.ToInt32((this.Attributes[(object) StringTable2.GetString2(2122288057 /*0x7ED621B9*/)] as FontSizeAttribute).Value), measureFont);
    // The line height is twice the font size; for example, a size of 12 gives 24.
    this.LineHeight = System.Convert.ToInt32((this.Attributes[(object) StringTable2.GetString2(2122288057 /*0x7ED621B9*/)] as FontSizeAttribute).Value) * 2;
  }
}
