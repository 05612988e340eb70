/// <summary>
/// Supplies a description as a string.
/// </summary>
internal interface IDescribable2
{
    string GetDescription();
}
