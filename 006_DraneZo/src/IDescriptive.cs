/// <summary>
/// Exposes one method that returns a description string.
/// </summary>
internal interface IDescriptive
{
    string GetDescription();
}
