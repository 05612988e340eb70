/// <summary>
/// Factory for lky entries, with one overload for each pairing of owner type etw or tji with source
/// type kdf, wjz, oxw or hrg, giving twelve overloads; etw owners always take a name, while tji
/// owners take either a name or a stream factory.
/// </summary>
internal interface IEntryFactory
{
    lky CreateEntry(etw owner, kdf source, string name);

    lky CreateEntry(tji owner, kdf source, string name);

    lky CreateEntry(tji owner, kdf source, IStreamFactory streamFactory);

    lky CreateEntry(etw owner, wjz source, string name);

    lky CreateEntry(tji owner, wjz source, string name);

    lky CreateEntry(tji owner, wjz source, IStreamFactory streamFactory);

    lky CreateEntry(etw owner, oxw source, string name);

    lky CreateEntry(tji owner, oxw source, string name);

    lky CreateEntry(tji owner, oxw source, IStreamFactory streamFactory);

    lky CreateEntry(etw owner, hrg source, string name);

    lky CreateEntry(tji owner, hrg source, string name);

    lky CreateEntry(tji owner, hrg source, IStreamFactory streamFactory);
}
