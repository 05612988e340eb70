/// <summary>
/// Configurable filter chain: it is built from four switches, reset, configured from named
/// parameters or options, and queried for emptiness, validity, readiness and encode or decode
/// support.
/// </summary>
internal interface IFilterChain
{
    FilterResult Build(bool compress, bool encode, bool strict, bool inline);
    void   Reset();
    bool   IsEmpty();
    bool   IsValid();
    bool   IsReady();
    void   Apply(FilterOptions options);
    bool   Configure(System.Collections.Generic.Dictionary<string, FilterParameter> parameters);
    bool   CanEncode();
    bool   CanDecode();
}
