/// <summary>
/// Anything that can return a descriptive string from Description.
/// </summary>
internal interface IDescribable
{
    string Description();
}
