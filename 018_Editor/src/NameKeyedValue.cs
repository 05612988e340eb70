/*
 * A string value with two equality rules. Against another NameKeyedValue, only the values are
 * compared, ordinally. Against a ResourceKey, the key's name must also match FontFamily.efa,
 * ignoring case.
 */
using System;

internal sealed partial class NameKeyedValue : IFourStateValue, IEquatable<IFourStateValue>, IEquatable<NameKeyedValue>, IEquatable<ResourceKey>
{
    /// <summary>
    /// The value starts as the empty string before the constructor calls SetValue.
    /// </summary>
    string value = string.Empty;

    public NameKeyedValue(string value)
    {
        SetValue(value);
    }

    public bool Equals(ResourceKey other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        return string.Equals(FontFamily.efa, other.GetName(), StringComparison.OrdinalIgnoreCase) &&
               string.Equals(GetValue(), other.GetValue(), StringComparison.Ordinal);
    }

    public bool Equals(NameKeyedValue other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        return string.Equals(GetValue(), other.GetValue(), StringComparison.Ordinal);
    }
}
