/// <summary>
/// Holds an optional long, with a flag recording whether a value was set. A default instance is
/// unset with a stored value of 0.
/// </summary>
internal struct OptionalLong2
{
    private bool _hasValue;
    internal long _length;

    public OptionalLong2(long length)
    {
        _length = length;
        _hasValue = true;
    }

    public bool IsSet()
    {
        return _hasValue;
    }

    public long GetValue()
    {
        if (!IsSet())
        {
            // Reading an unset value throws InvalidOperationException; GetStoredValue and
            // GetValueOrDefault do not throw.
            throw new System.InvalidOperationException(StringDecoder2.GetString(1580256498));
        }

        return _length;
    }

    public long GetStoredValue()
    {
        return _length;
    }

    public long GetValueOrDefault(long defaultValue)
    {
        if (!IsSet())
        {
            return defaultValue;
        }

        return _length;
    }

    public override bool Equals(object other)
    {
        // An unset value equals only null. A set value goes through long.Equals(object), which is
        // true only for a boxed long of the same value, so another OptionalLong2 never compares
        // equal.
        if (!IsSet())
        {
            return other == null;
        }

        if (other == null)
        {
            return false;
        }

        return _length.Equals(other);
    }

    public override int GetHashCode()
    {
        if (!IsSet())
        {
            return 0;
        }

        return _length.GetHashCode();
    }

    public override string ToString()
    {
        if (!IsSet())
        {
            return string.Empty;
        }

        return _length.ToString();
    }
}
