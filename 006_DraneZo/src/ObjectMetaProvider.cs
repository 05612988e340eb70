/*
 * Registers four script-visible member names with read-write access for fwx targets and handles
 * two of them itself. GetPdfXml returns bkqw's result through dawp. GetSvgXml passes its first
 * argument, as a string, to bkqx and returns dawk's result. Every other name is passed on to the
 * base.
 */
using System;
internal sealed class ObjectMetaProvider : RegistrationBase
{
    private static readonly Type targetType;
    static ObjectMetaProvider()
    {
        ObjectMetaProvider.targetType = typeof(fwx);
    }
    public override void RegisterMembers()
    {
        base.anfa("Save", AccessLevel.ReadWrite);
        base.anfa("SaveSvg", AccessLevel.ReadWrite);
        base.anfa("GetPdfXml", AccessLevel.ReadWrite);
        base.anfa("GetSvgXml", AccessLevel.ReadWrite);
    }
    public override Type GetTargetType()
    {
        return ObjectMetaProvider.targetType;
    }
    protected override Type GetRequiredType()
    {
        return HostObjectBinding.hdkType;
    }
    /// <summary>
    /// Save and SaveSvg have no case here, so they reach base.InvokeMember; GetSvgXml needs at
    /// least one argument.
    /// </summary>
    protected override ScriptValue InvokeMember(string name, ScriptValue thisValue, ScriptValue[] arguments)
    {
        fwx target = (fwx)thisValue.__n9eef85fa4a3690657110e47c();
        if (!(name == "GetPdfXml"))
        {
            if (name != "GetSvgXml")
            {
                return base.InvokeMember(name, thisValue, arguments);
            }
            target.bkqx(arguments[0].ToString());
            return base.dawk();
        }
        else
        {
            return base.dawp(target.bkqw());
        }
    }
}
