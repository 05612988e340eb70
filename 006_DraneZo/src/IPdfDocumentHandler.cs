/// <summary>
/// PDF document handler giving the root name, header, footer and body dictionaries, plus style
/// application, rendering, assignment of values and marks over node lists, and name loading.
/// </summary>
internal interface IPdfDocumentHandler
{
    IStringValue GetRoot();

    IMutableDictionary GetHeader();

    IMutableDictionary GetFooter();

    IMutableDictionary GetBody();

    void ApplyStyle(IStringValue p0, ElementStyle p1);

    void Render(INodeList p0, IVectorMath2 p1);

    void SetValues(INodeList p0, double[] p1);

    void LoadNames(string[] p0);

    void SetMarks(INodeList p0, IVectorSource[] p1);
}
