/// <summary>
/// Getters follow the categories of a PDF resource dictionary, and SetParent attaches an nhy
/// parent.
/// </summary>
internal interface IResourceSet2
{
    nrm GetColorSpaces();
    wgu GetFontSet();
    yzo GetPatterns();
    svh GetShadings();
    cxn GetXObjects();
    ILogWriter GetExtGStates();
    mvp GetProperties();
    void SetParent(nhy parent);
}
