/// <summary>
/// Formats <see cref="long"/> values.
/// </summary>
internal sealed class LongFormatter : TypedSerializerBase<long>
{
    /// <summary>
    /// Returns the string for the specified <see cref="long"/> using the shared culture.
    /// </summary>
    public override string __nd8419cefb82214596d461213(long value, FormatProvider provider)
    {
        // The provider argument is ignored. Output always uses CultureHolder2.Culture.
        return value.ToString(CultureHolder2.Culture);
    }
}
