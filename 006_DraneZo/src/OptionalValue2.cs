/// <summary>
/// Immutable pairing of a value with a flag telling whether it is present.
/// </summary>
internal struct OptionalValue2<T0>
{
    public readonly bool HasValue;

    public readonly T0 Value;

    public OptionalValue2(T0 value, bool hasValue)
    {
        Value = value;
        HasValue = hasValue;
    }
}
