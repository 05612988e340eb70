/// <summary>
/// Property store keyed by zpu with zhy values, exposing its wcw owner.
/// </summary>
internal interface IPropertyStore2
{
    wcw GetOwner();
    void SetProperty(zpu p0, zhy p1);
    bool HasProperty(zpu p0);
    zhy GetProperty(zpu p0);
}
