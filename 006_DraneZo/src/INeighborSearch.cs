/// <summary>
/// Generic search that gives a distance metric and the distance between two search points.
/// </summary>
internal interface INeighborSearch<T>
{
    IDistanceMetric<T> GetMetric();
    double GetDistance(SearchPoint<T> first, SearchPoint<T> second);
}
