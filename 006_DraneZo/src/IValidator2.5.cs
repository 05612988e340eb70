/// <summary>
/// Checks a value constrained to ILocalizedText and returns whether it is valid.
/// </summary>
internal interface IValidator2<T0> where T0 : ILocalizedText
{
    bool Validate(T0 p0);
}
