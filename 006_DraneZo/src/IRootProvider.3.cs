/// <summary>
/// Returns an hi root.
/// </summary>
internal interface IRootProvider
{
    hi GetRoot();
}
