/// <summary>
/// Checks whether one item is valid.
/// </summary>
internal interface IRuleValidator
{
    bool Validate(cfa item);
}
