/// <summary>
/// Returns a ddn part source for a layout element.
/// </summary>
internal interface ITextPartSource
{
    ddn GetPartSource(LayoutElement element);
}
