/*
 * Exposes one string field of a ConfigData object through BaseProxy name dispatch, registered as
 * read-write in InitializeDefaults.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed partial class PropertyBridge : BaseProxy
{
    static PropertyBridge()
    {
        // Set once per type, so TargetType returns the same Type on every call.
        cachedTargetType = typeof(ConfigData);
    }

    public override void InitializeDefaults()
    {
        amvk(StringLookup.gbbv(507858389), MemberFlags.ReadWrite);
    }

    [SpecialName]
    public override Type TargetType()
    {
        return cachedTargetType;
    }

    protected override DynamicValue __n6ffad116bde9fe852d52a70e(string name, DynamicValue target, DynamicValue[] arguments)
    {
        ConfigData config = (ConfigData)target.__n87cf2303feef0ad15b2a7009();
        // A read returns ccnh wrapped by ayee. A write stores arguments[0] as text, which needs at
        // least one argument, and then continues to the base call.
        if (name == StringLookup.gbbv(507858373))
        {
            return ayee(config.ccnh);
        }
        if (name == StringLookup.gbbv(507858417))
        {
            config.ccnh = arguments[0].ToString();
        }
        return base.__n6ffad116bde9fe852d52a70e(name, target, arguments);
    }
}
