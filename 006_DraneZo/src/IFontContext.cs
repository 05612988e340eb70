/// <summary>
/// An element that supplies separate fill and stroke brushes.
/// </summary>
internal interface IFontContext : IElement
{
    IBrush GetFillBrush();
    IBrush GetStrokeBrush();
}
