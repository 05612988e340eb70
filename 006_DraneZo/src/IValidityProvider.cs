/// <summary>
/// Single flag reporting validity.
/// </summary>
internal interface IValidityProvider
{
    bool IsValid();
}
