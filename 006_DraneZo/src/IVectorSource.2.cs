/// <summary>
/// Gives vector data as a page node and its coordinates as doubles.
/// </summary>
internal interface IVectorSource : vkz
{
    IPageNode GetVectorData();

    double[] GetCoordinates();
}
