using System.Drawing.Drawing2D;

/// <summary>
/// Applies line cap and dash cap styles to the current handler.
/// </summary>
internal sealed class LineCapApplier : GuardedOperation
{
  #region Utils

  /// <summary>
  /// Applies the line cap and dash cap styles of the current text run.
  /// </summary>
  protected override void Execute()
  {
    // The context is expected to be a TextRun5.
    var ts = GetContext() as TextRun5;

    // Line cap style
    switch (ts.GetParagraphFormat())
    {
      // Butt and Flat both map to the GDI+ flat cap. Kinds not listed leave the handler's line cap
      // unchanged.
      case LineCapKind.Butt: // Butt end
        GetCurrentHandler().SetLineCap(System.Drawing.Drawing2D.LineCap.Flat);
        break;
      case LineCapKind.Square: // Projecting square end
        GetCurrentHandler().SetLineCap(System.Drawing.Drawing2D.LineCap.Square);
        break;
      case LineCapKind.Round: // Round end
        GetCurrentHandler().SetLineCap(System.Drawing.Drawing2D.LineCap.Round);
        break;
      case LineCapKind.Triangle: // Triangle end
        GetCurrentHandler().SetLineCap(System.Drawing.Drawing2D.LineCap.Triangle);
        break;
      case LineCapKind.Flat:
        GetCurrentHandler().SetLineCap(System.Drawing.Drawing2D.LineCap.Flat);
        break;
    }

    // Cap style of the dashes
    switch (ts.GetCharacterFormat())
    {
      // Each listed kind sets the flat dash cap. Other kinds leave the current dash cap as is.
      case CharacterFormat.Round:
        GetCurrentHandler().SetDashCap(System.Drawing.Drawing2D.DashCap.Flat);
        break;
      case CharacterFormat.Triangle:
        GetCurrentHandler().SetDashCap(System.Drawing.Drawing2D.DashCap.Flat);
        break;
      case CharacterFormat.Flat:
        GetCurrentHandler().SetDashCap(System.Drawing.Drawing2D.DashCap.Flat);
        break;
    }
  }

  #endregion // Utils
}
