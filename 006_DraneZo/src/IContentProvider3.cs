/// <summary>
/// Single-method contract that yields an IContent from its implementer.
/// </summary>
internal interface IContentProvider3
{
    IContent Content();
}
