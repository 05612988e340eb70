/*
 * Maps each PropertyAccessKind value (Data, Get, Set) to a name fetched from StringTable2, and
 * throws ArgumentException for any other value.
 */
using System;

sealed class AccessorKindNameProvider : EnumNameProviderBase
{
    public override string GetName(Enum value)
    {
        switch ((PropertyAccessKind)value)
        {
            case PropertyAccessKind.Data: return StringTable2.GetString2(-1499500860);
            case PropertyAccessKind.Get: return StringTable2.GetString2(-1500321160);
            case PropertyAccessKind.Set: return StringTable2.GetString2(-1500321166);
        }
        throw new ArgumentException();
    }
}
