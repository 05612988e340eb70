/// <summary>
/// Immutable pair of a value and a flag, set by the caller, that says whether the value is present.
/// </summary>
internal struct FlaggedValue<T>
{
    public readonly bool hasValue;
    public readonly T value;

    public FlaggedValue(T a, bool b)
    {
        value = a;
        hasValue = b;
    }
}
