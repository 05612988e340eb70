/// <summary>
/// Drawing context that exposes a name and dictionaries of resources, properties and graphics
/// states, with setters for values, state, dash arrays, names and path segments.
/// </summary>
internal interface IDrawingContext3
{
    INamedValue GetName();
    IObjectDictionary GetResources();
    IObjectDictionary GetProperties();
    IObjectDictionary GetGraphicsStates();
    void SetValue(INamedValue name, DrawingValue value);
    void SetState(PdfArray array, IStateSet state);
    void SetDash(PdfArray array, double[] values);
    void SetNames(string[] names);
    void SetSegments(PdfArray array, IPathSegment[] segments);
}
