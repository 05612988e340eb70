/// <summary>
/// Graphics state with a stroke color set together with a mode, and maps of color spaces, patterns
/// and shadings. SetColors, SetComponents and SetSources pair an item collection with color data;
/// SetNames takes only names.
/// </summary>
internal interface IGraphicsState
{
    INamedValue GetStrokeColor();

    INameValueMap GetColorSpaces();

    INameValueMap GetPatterns();

    INameValueMap GetShadings();

    void SetStrokeColor(INamedValue color, ele mode);

    void SetColors(IItemCollection2 items, IDataProcessor processor);

    void SetComponents(IItemCollection2 items, double[] components);

    void SetNames(string[] names);

    void SetSources(IItemCollection2 items, IColorSource[] sources);
}
