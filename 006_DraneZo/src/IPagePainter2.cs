/*
 * Creates normal or overlay painting visitors from the same ConverterInput.
 */
#nullable disable
internal interface IPagePainter2
{
  IElementVisitor2 CreatePainter(ConverterInput p0);

  IElementVisitor2 CreateOverlayPainter(ConverterInput p0);
}
