/// <summary>
/// Single-callback sink that accepts aux elements one at a time.
/// </summary>
internal interface IElementSink
{
    void Accept(aux element);
}
