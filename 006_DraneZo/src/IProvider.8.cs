/// <summary>
/// Returns a gwa provider through one parameterless call.
/// </summary>
internal interface IProvider
{
    gwa GetProvider();
}
