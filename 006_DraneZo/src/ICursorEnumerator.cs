/// <summary>
/// Chain enumerator that also exposes the start and end ItemNode of its span.
/// </summary>
internal interface ICursorEnumerator : IChainEnumerator, IStateful, global::System.IDisposable
{
    ItemNode GetStart();

    ItemNode GetEnd();
}
