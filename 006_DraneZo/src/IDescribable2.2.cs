/// <summary>
/// Supplies a text description through one method.
/// </summary>
internal interface IDescribable2
{
    string GetDescription();
}
