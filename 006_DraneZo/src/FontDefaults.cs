/*
 * Supplies static text defaults: names from StringTable5, size 12, minimum size 8, indent 0,
 * alignment 2, and a FontMetrics built from the family and size.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Drawing;

internal struct FontDefaults {
  public static readonly FontMetrics Font;

  public static readonly string FontFamily;
  public static readonly int FontSize;

  public static readonly int DefaultIndent;
  public static readonly System.Drawing.FontStyle FontStyleValue;
  public static readonly int MinFontSize;

  public static readonly string DefaultName;
  
  public static readonly int DefaultAlign;

  static FontDefaults() {
    DefaultAlign = 2;
    DefaultIndent = 0;
    FontFamily = StringTable5.Lookup(-844734803);
    FontSize = 12;
    MinFontSize = 8;
    DefaultName = StringTable5.Lookup(-844781688);
    // Font is created during type initialization, so a failure in FontFactory surfaces as
    // TypeInitializationException on first access to any field.
    Font = new FontMetrics(FontFactory.GetDefault().bpwc(FontFamily, (float)FontSize, FontStyleValue));
    FontStyleValue = System.Drawing.FontStyle.Regular;
  }
}
