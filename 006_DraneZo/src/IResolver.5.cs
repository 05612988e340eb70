/// <summary>
/// Resolves a wso input to an avs result in a single call.
/// </summary>
internal interface IResolver
{
    avs Resolve(wso p0);
}
