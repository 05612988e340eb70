/*
 * Turns an Aspose.Slides effective line format into CSS declarations. A solid-filled line adds one
 * BorderValue built from its dash style, its width in PostScript points and its colour. A
 * centre-aligned line also adds a JustifyContent.Center value through declarations.Contains2. Both
 * arguments must be non-null.
 */
using System;
internal static class LineStyleConverter {
  internal static void ApplyLineFormat(Aspose.Slides.ILineFormatEffectiveData lineFormat, DeclarationCollection declarations) {
    if (lineFormat == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069181194), StringResolver.bsm(-1069181084));
    }
    
    if (declarations == null) {
      throw new System.ArgumentNullException(StringResolver.bsm(-1069181309), StringResolver.bsm(-1069181084));
    }
    
    Aspose.Slides.FillType fillType = lineFormat.FillFormat.FillType;
    // Only a solid fill yields a border. Any other fill type adds nothing here, though the
    // alignment check below still runs.
    switch (fillType) {
      case Aspose.Slides.FillType.Solid:
        System.Drawing.Color color = lineFormat.FillFormat.SolidFillColor;
        declarations.Contains2(new BorderValue(LineStyleConverter.ConvertDashStyle(lineFormat.DashStyle), BorderWidth.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(lineFormat.Width, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.PostScriptPoint)), BorderColor.FromColorValue(PackedColor.FromArgb(color.R, color.G, color.B, color.A))));
        break;
    }
    
    if (lineFormat.Alignment == Aspose.Slides.LineAlignment.Center) {
      declarations.Contains2(JustifyContentValue.FromAlignment(OverflowSafety.None, JustifyContent.Center));
    }
  }
  
  /// <summary>
  /// Maps Dash to dashed and Dot to dotted. Solid and every other dash style become solid.
  /// </summary>
  private static BorderStyle ConvertDashStyle(Aspose.Slides.LineDashStyle dashStyle) {
    switch (dashStyle) {
      case Aspose.Slides.LineDashStyle.Dash:
        return BorderStyle.FromStyle(BorderStyle2.Dashed);
      
      case Aspose.Slides.LineDashStyle.Solid:
        return BorderStyle.FromStyle(BorderStyle2.Solid);
      
      case Aspose.Slides.LineDashStyle.Dot:
        return BorderStyle.FromStyle(BorderStyle2.Dotted);
      
      default:
        return BorderStyle.FromStyle(BorderStyle2.Solid);
    }
  }
}
