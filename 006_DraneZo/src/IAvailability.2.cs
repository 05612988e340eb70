/// <summary>
/// Adds a single availability query to the bmx and IXmlNodeAccessor members.
/// </summary>
internal interface IAvailability : bmx, IXmlNodeAccessor
{
    bool IsAvailable();
}
