/*
 * Holds a non-blank name together with an enabled flag. When the flag is off the value contributes
 * nothing: ActiveName and both serializers produce empty output. Equality needs the same name,
 * ignoring case, and the same flag. The hash uses only the case-insensitive name, so equal
 * instances always hash alike.
 */
using System;
using System.IO;

internal sealed class ListStyleName : INamedValue, IStringSerializable, IEquatable<INamedValue>, IEquatable<ListStyleName>
{
    private readonly string name;

    /// <summary>
    /// Changed only through SetEnabled; the name itself stays fixed after construction.
    /// </summary>
    private bool enabled;

    public ListStyleName(string name, bool enabled)
    {
        if (StringHelpers.IsBlank(name))
        {
            throw new ArgumentException(StringResolver.GetString(-1069102624), StringResolver.GetString(-1069102704));
        }

        this.name = name;

        SetEnabled(enabled);
    }

    public string GetKey()
    {
        return name;
    }

    public bool IsEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    public string ActiveName => IsEnabled() ? name : string.Empty;

    /// <summary>
    /// The argument hides the field and is only inspected, never stored. Blank text, or "__proto__"
    /// or "constructor" in any case, disables the value, and anything else enables it.
    /// </summary>
    public void SetEnabled(string name)
    {
        if (StringHelpers.IsBlank(name) || name.Equals("__proto__", StringComparison.OrdinalIgnoreCase)
            || name.Equals("constructor", StringComparison.OrdinalIgnoreCase))
        {
            SetEnabled(false);
        }
        else
        {
            SetEnabled(true);
        }
    }

    public string Serialize(ISerializationOptions options)
    {
        if (!IsEnabled())
            return string.Empty;
        // Puts the key and the configured quote character into the resolved format string.
        return string.Format(StringResolver.GetString(-1069102663), GetKey(), (char)(int)options.QuoteType);
    }

    public void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        if (IsEnabled())
            writer.Write(StringResolver.GetString(-1069102663), GetKey(), (char)(int)options.QuoteType);
    }

    public bool Equals(ListStyleName obj)
    {
        return TrivialValueEquals(this, obj);
    }

    bool IEquatable<INamedValue>.Equals(INamedValue other)
    {
        return other is ListStyleName && Equals((ListStyleName)other);
    }

    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (object.ReferenceEquals(this, obj))
        {
            return true;
        }

        // The runtime types must match exactly before the fields are compared.
        if (obj.GetType() != GetType())
        {
            return false;
        }

        return TrivialValueEquals((ListStyleName)obj, this);
    }

    public override int GetHashCode()
    {
        return StringComparer.OrdinalIgnoreCase.GetHashCode(name);
    }

    /// <summary>
    /// Handles null on either side, so == and != accept null operands, and two nulls compare equal.
    /// </summary>
    private static bool TrivialValueEquals(ListStyleName lhs, ListStyleName rhs)
    {
        if (object.ReferenceEquals(lhs, rhs))
        {
            return true;
        }

        if (lhs is null || rhs is null)
        {
            return false;
        }

        return lhs.name.Equals(rhs.name, StringComparison.OrdinalIgnoreCase) && lhs.IsEnabled() == rhs.IsEnabled();
    }

    public static bool operator ==(ListStyleName lhs, ListStyleName rhs)
    {
        return TrivialValueEquals(lhs, rhs);
    }

    public static bool operator !=(ListStyleName lhs, ListStyleName rhs)
    {
        return !TrivialValueEquals(lhs, rhs);
    }
}
