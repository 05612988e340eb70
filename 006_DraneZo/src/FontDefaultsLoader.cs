/*
 * Fills in a report element's font-family and font-size entries, then uses them to size the
 * element. EmitEnd must run before EmitBegin. It loads bindings, supplies the two font entries
 * from a property or from MarkupLoader defaults, copies matching entries from the context, and
 * adds up to two properties found on parents. EmitBegin reads those entries back to measure Tag
 * and set X and Y.
 */
using System;
using System.Collections;

internal sealed class FontDefaultsLoader : ReportElement
{
  public override string ElementName()
  {
    String name = StringDecoder2.GetString(1580693705);

    return name;
  }
	
  public void ResetState2()
  {
  }

  public override void SetPainter(LayoutNode6 node)
  {
    Painter = node;
  }

  public override void EmitEnd()
  {
    // Bindings load first, so entries already bound are not replaced by the defaults below.
    LoadBindings(this);

    // A font-family entry is added only when none exists. An empty property text falls back to
    // MarkupLoader.DefaultName.
    if (!Entries.Contains(StringDecoder2.GetString(1580726268)))
    {
      String fontName = MarkupLoader.GetPropertyText(this, StringDecoder2.GetString(1580726268));
      if (!UtilityHelpers.HasLength(fontName))
      {
        var font = new FontFamilyMatcher(MarkupLoader.DefaultName, this);
        font.Value = MarkupLoader.DefaultName;

        // font dictionary
        Entries.Add(StringDecoder2.GetString(1580726268), font);
      }
      else if (UtilityHelpers.HasLength(fontName))
      {
        var font = new FontFamilyMatcher(fontName, this);
        font.Value = fontName;

        // font dictionary
        Entries.Add(StringDecoder2.GetString(1580726268), font);
      }
    }

    // The size is stored as text, and EmitBegin later converts it with Convert.ToInt32. A property
    // value that is not an integer string therefore fails only at that point.
    if (!Entries.Contains(StringDecoder2.GetString(1580726158)))
    {
      String fontSize = MarkupLoader.GetPropertyText(this, StringDecoder2.GetString(1580726158));
      if (!UtilityHelpers.HasLength(fontSize))
      {
        var fontSizePx = new FormulaField2(Convert.ToString(MarkupLoader.DefaultSize), this);
        fontSizePx.Value = Convert.ToString(MarkupLoader.DefaultSize);
        Entries.Add(StringDecoder2.GetString(1580726158), fontSizePx);
      }
      else
      {
        var fontSizePx = new FormulaField2(fontSize, this);
        fontSizePx.Value = fontSize;
        Entries.Add(StringDecoder2.GetString(1580726158), fontSizePx);
      }
    }

    var pattern = StringDecoder2.GetString(1580679452);
    // A context entry is copied when its key, formatted through a decoded template, occurs in the
    // decoded pattern. Keys that are already present are never overwritten.
    foreach (DictionaryEntry entry in context.Entries)
    {
      if (UtilityHelpers.Contains(pattern, String.Format(StringDecoder2.GetString(1580691177), entry.Key), true))
      {
        // One specific key is copied only when the context's element name equals a particular
        // decoded name.
        if (!entry.Key.Equals(StringDecoder2.GetString(1580725482)) || context.ElementName().Equals(StringDecoder2.GetString(1580698015)))
        {
          if (!Entries.ContainsKey(entry.Key))
          {
            Entries.Add(entry.Key, entry.Value);
          }
        }
      }
    }
    ModelBase property = null;
    // Each parent property is added only when the lookup finds one. The variable is reset in
    // between so the second check cannot see the first result.
    MarkupLoader.FindParentProperty(this, StringDecoder2.GetString(1580679627), out property);
    if (property != null) Entries.Add(StringDecoder2.GetString(1580679627), property);
    property = null;
    MarkupLoader.FindParentProperty(this, StringDecoder2.GetString(1580671536), out property);
    if (property != null) Entries.Add(StringDecoder2.GetString(1580671536), property);
  }
 
  public override void EmitBegin(LayoutNode6 node)
  {
    // Entries are applied to the painter before measuring, which relies on EmitEnd having already
    // filled them.
    ApplyEntries(this, Painter);
          
    // The font is disposed right after measuring, so no GDI+ handle outlives the call.
    using (System.Drawing.Font measureFont = new System.Drawing.Font((Entries[StringDecoder2.GetString(1580726268)] as FontFamilyMatcher).Value, Convert.ToInt32((Entries[StringDecoder2.GetString(1580726158)] as FormulaField2).Value)))
    {
      X = MarkupLoader.MeasureTextWidth(Tag, Convert.ToInt32((Entries[StringDecoder2.GetString(1580726158)] as FormulaField2).Value), measureFont);
    }
    // The height is twice the font size. For example, size 12 gives Y = 24.
    Y = Convert.ToInt32((Entries[StringDecoder2.GetString(1580726158)] as FormulaField2).Value) * 2;
  }
}
