/*
 * Hosts a document that is loaded from a Stream, closed, and checked with IsLoaded. Before or
 * after loading, callers can set a culture and a named index, configure host settings, and apply
 * either of two config types. Document listeners can be added and removed.
 */
using System.Globalization;

internal interface IDocumentHost
{
    string GetName();
    void Load(System.IO.Stream stream);
    void Close();
    FilterPolicy GetFilterPolicy();
    void Configure(HostSettings settings);
    bool IsLoaded();
    void SetCulture(CultureInfo culture);
    void SetIndex(INamedIndex index);
    void AddListener(IDocumentListener listener);
    void Apply(HostConfig1 config);
    void Apply(HostConfig2 config);
    void RemoveListener(IDocumentListener listener);
}
