/// <summary>
/// Exposes one parameterless getter that returns an xbt value.
/// </summary>
internal interface IDocumentReference
{
    xbt GetDocumentRef();
}
