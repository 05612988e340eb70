/// <summary>
/// Returns the root object through one parameterless call.
/// </summary>
internal interface IRootProvider
{
    IRoot GetRoot();
}
