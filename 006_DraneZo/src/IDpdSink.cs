/// <summary>
/// Accepts an IElementWriter handed to it.
/// </summary>
internal interface IDpdSink
{
    void Accept(IElementWriter p0);
}
