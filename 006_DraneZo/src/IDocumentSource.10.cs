/// <summary>
/// Single-method contract exposing an IStringSerializer through GetHandle.
/// </summary>
internal interface IDocumentSource
{
    IStringSerializer GetHandle();
}
