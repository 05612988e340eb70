/*
 * Stores an enum value behind a base constructed with 19. A null value becomes the nested
 * EnumDefault.Value.
 */
using System;

internal sealed class EnumHolder : ValueBase2
{
    Enum value;
    public EnumHolder()
        : base(19)
    {
    }
    public EnumHolder(Enum value)
        : this()
    {
        this.value = value ?? EnumDefault.Value;
    }

    enum EnumDefault
    {
        Value = 0,
    }
}
