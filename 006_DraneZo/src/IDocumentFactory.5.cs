/// <summary>
/// Declares two families of Create overloads over the same inputs: a gsr source, a
/// RefreshRequestData request, or a path with an optional base URI, each of which may also take mhf
/// settings. Overloads that end with a name string return whz, and the overloads without it return
/// aajc&lt;gsr&gt;. Every overload also takes tzd options and a quz handler.
/// </summary>
internal interface IDocumentFactory
{
    whz Create(gsr source, tzd options, quz handler, string name);
    whz Create(RefreshRequestData request, tzd options, quz handler, string name);
    whz Create(RefreshRequestData request, mhf settings, tzd options, quz handler, string name);
    whz Create(string path, tzd options, quz handler, string name);
    whz Create(string path, mhf settings, tzd options, quz handler, string name);
    whz Create(string path, string baseUri, tzd options, quz handler, string name);
    whz Create(string path, string baseUri, mhf settings, tzd options, quz handler, string name);
    aajc<gsr> Create(gsr source, tzd options, quz handler);
    aajc<gsr> Create(RefreshRequestData request, tzd options, quz handler);
    aajc<gsr> Create(RefreshRequestData request, mhf settings, tzd options, quz handler);
    aajc<gsr> Create(string path, tzd options, quz handler);
    aajc<gsr> Create(string path, mhf settings, tzd options, quz handler);
    aajc<gsr> Create(string path, string baseUri, tzd options, quz handler);
    aajc<gsr> Create(string path, string baseUri, mhf settings, tzd options, quz handler);
}
