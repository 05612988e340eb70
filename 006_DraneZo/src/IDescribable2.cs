/// <summary>
/// Single getter that returns a description string.
/// </summary>
internal interface IDescribable2
{
    string GetDescription();
}
