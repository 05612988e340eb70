/// <summary>
/// Loads a PDF from a path using resources, settings, and strict and repair switches. It returns
/// success and reports the source, the result and an error message through out parameters.
/// </summary>
internal interface IPdfLoader
{
    bool TryLoad(string path, IResourceMap resources, ykc settings, bool strict, bool repair, out ITextSource source, out xpv result, out string error);

    bool TryLoadWithOptions(string path, IResourceMap resources, ykc settings, bool strict, bool repair, oqm options, out ITextSource source, out xpv result, out string error);
}
