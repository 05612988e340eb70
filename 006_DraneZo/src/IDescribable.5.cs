/// <summary>
/// Declares one call that returns a description string.
/// </summary>
internal interface IDescribable
{
    string GetDescription();
}
