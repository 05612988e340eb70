using System;

/// <summary>
/// Script value that holds a boolean; the two possible values are shared instances.
/// </summary>
internal sealed class CachedBoolean : ScriptValue2, System.IEquatable<CachedBoolean>
{
    /// <summary>
    /// Hold boolean value.
    /// </summary>
    internal readonly bool _value;

    /// <summary>
    /// Initializes a new instance of the <see cref="CachedBoolean"/> class.
    /// </summary>
    /// <param name="value">The boolean value.</param>
    private CachedBoolean(bool value) : base(JsValueType.Boolean)
    {
        // Both shared instances are built here, so FromBool and the static fields are the only
        // ways to obtain a value; the constructor stays private.
        this._value = value;
    }

    /// <summary>
    /// Shared false value.
    /// </summary>
    public static readonly CachedBoolean FalseValue = new CachedBoolean(false);

    /// <summary>
    /// Shared true value.
    /// </summary>
    public static readonly CachedBoolean TrueValue = new CachedBoolean(true);

    /// <summary>
    /// Boxed true value.
    /// </summary>
    internal static readonly object BoxedTrue = true;

    /// <summary>
    /// Boxed false value.
    /// </summary>
    internal static readonly object BoxedFalse = false;

    /// <summary>
    /// Gets the shared instance for the specified value.
    /// </summary>
    /// <param name="value">Specified value.</param>
    /// <returns>The shared instance.</returns>
    internal static CachedBoolean FromBool(bool value)
    {
        // Always returns one of the two shared instances, so callers may compare by reference as
        // well as by value.
        if (!value)
        {
            return FalseValue;
        }

        return TrueValue;
    }

    /// <summary>
    /// Gets the value as a boxed object.
    /// </summary>
    /// <returns>Return object value.</returns>
    public override object ToBoxed()
    {
        // Reuses the two boxed objects so converting to object never allocates a new box.
        return this._value ? BoxedTrue : BoxedFalse;
    }

    /// <summary>
    /// Gets value.
    /// </summary>
    /// <returns>Return boolean value.</returns>
    internal override bool ToBoolean()
    {
        return this._value;
    }

    /// <summary>
    /// Returns the text form of the value.
    /// </summary>
    /// <returns>The text form.</returns>
    public override string ToString()
    {
        // The text form depends only on the flag, so the two shared instances always print the
        // same two strings.
        return this._value ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535);
    }

    /// <summary>
    /// Internal Equals: Indicates whether the current object is equal to another value.
    /// </summary>
    /// <param name="value">A value to compare with this object.</param>
    /// <returns>True if the current object is equal to the other parameter; otherwise, false.</returns>
    protected internal override bool IsEqualTo(ScriptValue2 value)
    {
        // A boolean compared with another boolean uses plain value equality; any other value goes
        // through the shared comparison below.
        CachedBoolean other = value as CachedBoolean;
        if (other != null)
        {
            return Equals(other);
        }

        // The base comparison is reached only when BigNumberHelper.exab rejects the value; if exab
        // returns true, the result is false without consulting the base.
        return !BigNumberHelper.exab(value) && base.IsEqualTo(value);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="obj">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        return this.Equals(obj as CachedBoolean);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="obj">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
    public override bool Equals(ScriptValue2 obj)
    {
        return this.Equals(obj as CachedBoolean);
    }

    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <param name="other">An object to compare with this object.</param>
    /// <returns>true if the current object is equal to the other parameter; otherwise, false.</returns>
    public bool Equals(CachedBoolean other)
    {
        // Reference equality is checked first, which is the common case because all instances are
        // shared.
        if (object.ReferenceEquals(this, (object)other))
        {
            return true;
        }

        if (other == null)
        {
            return false;
        }

        return this._value == other._value;
    }

    /// <summary>
    /// Returns the hash code.
    /// </summary>
    /// <returns>Return hash code.</returns>
    public override int GetHashCode()
    {
        // The hash follows the flag alone, matching Equals, so equal values always hash alike.
        var key = this._value;
        return key.GetHashCode();
    }
}
