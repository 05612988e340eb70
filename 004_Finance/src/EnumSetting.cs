/*
 * Wraps an Enum value in a ValueBase created with code 19.
 */
using System;
using System.Reflection.Emit;

using Aspose.Finance;

internal sealed class EnumSetting : ValueBase
{
    public EnumSetting()
        : base(19)
    {
    }

    public EnumSetting(Enum value)
        : this()
    {
        // A null argument is replaced by the private EnumDefault.Value, so the field is not null
        // after this constructor.
        this.value = (value ?? (Enum)EnumDefault.Value);
    }

    private enum EnumDefault
    {
        Value,
    }

    private Enum value;
}
