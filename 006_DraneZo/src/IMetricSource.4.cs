/// <summary>
/// Four read-only float getters, one for each edge.
/// </summary>
internal interface IMetricSource
{
    float GetLeft();
    float GetTop();
    float GetRight();
    float GetBottom();
}
