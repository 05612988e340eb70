/// <summary>
/// Supplies an IMarkerSettings info object and a string description.
/// </summary>
internal interface IMetadataSource2
{
    IMarkerSettings GetInfo();

    string GetDescription();
}
