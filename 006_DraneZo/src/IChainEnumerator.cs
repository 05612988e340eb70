/// <summary>
/// Disposable stateful enumerator. Chain overloads take a segment plus up to two flags and may
/// return null. It also exposes items, cursor, flags, actions and key-paired items.
/// </summary>
internal interface IChainEnumerator :
    IStateful,
    global::System.IDisposable
{
    IChainEnumerator? Chain(ChainSegment segment);

    IChainEnumerator? Chain(ChainSegment segment, bool p1);

    IChainEnumerator? Chain(ChainSegment segment, bool p1, bool p2);

    global::System.Collections.Generic.IEnumerable<IStateful> GetItems();

    CursorState GetCursor();

    void SetFlags(bool p0, bool p1);

    void Apply(ChainAction action);

    global::System.Collections.Generic.IEnumerable<global::System.Tuple<ChainKey, IStateful>> Pair(ChainKey key);
}
