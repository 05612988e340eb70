/*
 * Holds an enum value, using the nested DefaultValue.Value member when given null.
 */
using System;

internal sealed partial class EnumDefaultHolder : ValueBase
{
    private Enum enumValue;

    public EnumDefaultHolder(Enum value)
        : this()
    {
        enumValue = value ?? (Enum)DefaultValue.Value;
    }

    private enum DefaultValue
    {
        Value,
    }
}
