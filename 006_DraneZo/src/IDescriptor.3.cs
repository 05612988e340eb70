/// <summary>
/// Anything that can describe itself as a string.
/// </summary>
internal interface IDescriptor
{
    string GetDescription();
}
