/// <summary>
/// Resolves a result from a context and a source, with one overload pair for each of four source
/// types; each pair takes either a name or a stream provider.
/// </summary>
internal interface IResolver
{
    iof Resolve(shq context, rsy source, string name);
    iof Resolve(shq context, rsy source, IStreamProvider provider);
    iof Resolve(shq context, ykb source, string name);
    iof Resolve(shq context, ykb source, IStreamProvider provider);
    iof Resolve(shq context, kuu source, string name);
    iof Resolve(shq context, kuu source, IStreamProvider provider);
    iof Resolve(shq context, ppp source, string name);
    iof Resolve(shq context, ppp source, IStreamProvider provider);
}
