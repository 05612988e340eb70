/// <summary>
/// Page content view whose source name, label and description can be set. It exposes a style sheet,
/// format, bounds and clip bounds, index, rendering state, object table, font catalog, transform
/// and data source. FindStyle resolves a style reference to ElementArgs.
/// </summary>
internal interface IPageContent
{
    IStyleRef GetStyleSheet();
    string GetSourceName();
    void SetSourceName(string name);
    IFormat GetFormat();
    string GetLabel();
    void SetLabel(string label);
    string GetDescription();
    void SetDescription(string description);
    Bounds GetBounds();
    Bounds GetClipBounds();
    int GetIndex();
    IRenderingState GetBrush();
    IObjectTable GetObjectTable();
    ILookupCatalog GetFont();
    ConvertedValue GetTransform();
    IDataSource2 GetDataSource();
    ElementArgs FindStyle(IStyleRef style);
}
