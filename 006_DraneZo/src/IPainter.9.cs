/// <summary>
/// A single Paint method that takes an IElement and a CssStyleDeclaration.
/// </summary>
internal interface IPainter
{
    void Paint(
        global::IElement p0,
        global::CssStyleDeclaration p1);
}
