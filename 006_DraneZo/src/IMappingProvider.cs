/// <summary>
/// Stores and tests aph mappings keyed by jpt, and exposes a ChainContext.
/// </summary>
internal interface IMappingProvider
{
    ChainContext GetCanvas();

    void SetMapping(jpt p0, aph p1);

    bool HasMapping(jpt p0);

    aph GetMapping(jpt p0);
}
