/// <summary>
/// Looks up one cwg result for a given jgd key.
/// </summary>
internal interface IEntryProvider
{
    cwg Get(jgd key);
}
