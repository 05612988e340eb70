/// <summary>
/// Opens resources as streams by file name, and exposes a data source and a default scale.
/// </summary>
internal interface IResourceLoader
{
    IMeasurable2 GetDataSource();
    float GetDefaultScale();
    System.IO.Stream OpenResource(string fileName);
}
