/// <summary>
/// A single-method contract that renders an hkk into an IStyleSink and returns nothing.
/// </summary>
internal interface IRenderer2
{
    void Render(hkk p0, IStyleSink p1);
}
