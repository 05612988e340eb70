/// <summary>
/// One query that tells whether a value is present.
/// </summary>
internal interface IOptionalValue
{
    bool HasValue();
}
