/// <summary>
/// Exposes the root name and the catalog, info and trailer dictionaries, and appends images,
/// numbers and matrices to object lists.
/// </summary>
internal interface IDocumentWriter3
{
    INamedValue GetRootName();

    IDictionaryNode GetCatalog();

    IDictionaryNode GetInfo();

    IDictionaryNode GetTrailer();

    void WriteEntry(INamedValue name, lmh value);

    void AddImage(IObjectList target, IImageData image);

    void AddNumbers(IObjectList target, double[] numbers);

    void SetNames(string[] names);

    void AddMatrices(IObjectList target, IMatrixData[] matrices);
}
