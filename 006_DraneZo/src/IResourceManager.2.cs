/// <summary>
/// Holds a label and three brush dictionaries. It binds labels to targets and attaches buffers,
/// values, names and vector entries to page lists.
/// </summary>
internal interface IResourceManager
{
    ILabeledText GetLabel();
    IPdfDictionary GetPrimaryBrush();
    IPdfDictionary GetSecondaryBrush();
    IPdfDictionary GetTertiaryBrush();
    void Bind(ILabeledText label, lrf target);
    void Attach(IPageList pages, IBitmapBuffer buffer);
    void SetValues(IPageList pages, double[] values);
    void SetNames(string[] names);
    void SetEntries(IPageList pages, IVectorData[] entries);
}
