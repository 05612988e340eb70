using System;
using System.Collections.Generic;

/// <summary>
/// Base class for a typed value.
/// </summary>
internal abstract class TypedValue : UnsupportedMemberBase
{
    /// <summary>
    /// Stays null until the setter runs; nothing here derives it from the value.
    /// </summary>
    private Type _valueType;

    /// <summary>
    /// Reads the value.
    /// </summary>
    /// <returns>The value.</returns>
    public abstract object Read();

    /// <summary>
    /// Writes the value.
    /// </summary>
    /// <param name="value">The value.</param>
    public abstract void Write(object value);

    /// <summary>
    /// Checks whether another typed value is compatible with this one.
    /// </summary>
    /// <param name="other">The other typed value.</param>
    /// <returns>A value indicating whether the values are compatible.</returns>
    public abstract bool IsCompatibleWith(TypedValue other);

    /// <summary>
    /// Metadata property type getter.
    /// </summary>
    /// <returns>Specific type of the metadata property.</returns>
    public Type ValueType()
    {
        // Returns null if ValueType(Type) was never called.
        return _valueType;
    }

    /// <summary>
    /// Metadata property type setter.
    /// </summary>
    /// <param name="valueType">Specific type of the metadata property.</param>
    public void ValueType(Type valueType)
    {
        // Replaces any earlier type; null is stored as given.
        _valueType = valueType;
    }
}

internal sealed class NameTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// Only -1 has a name; its text is looked up once, when the static table is initialized.
    /// </summary>
    private static readonly Dictionary<int, string> predefinedValues = new Dictionary<int, string>
    {
        { -1, StringTable.GetTagName(-510310054) },
    };
}

internal sealed class ModeTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// Only 0 and 1 are named here.
    /// </summary>
    private static readonly Dictionary<int, string> predefinedValues = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510330225) },
        { 1, StringTable.GetTagName(-510330257) }
    };
}
