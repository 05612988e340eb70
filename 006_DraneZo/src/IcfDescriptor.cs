/*
 * Describes icf to RegistrationBase. The static constructor caches typeof(icf) for WrappedType,
 * and RegisterMetadata passes eight StringTable names to anfa as read-write. InvokeMember handles
 * two pairs of names itself and passes every other name to the base class.
 */
using System;
internal sealed partial class IcfDescriptor : RegistrationBase
{
	static IcfDescriptor()
	{
		bioo = typeof(icf);
	}

	public override void RegisterMetadata()
	{
		anfa(StringTable.xlq(-320842598), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320500910), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320007593), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-319830301), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320501396), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-319895551), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bioo;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}

    protected override ScriptValue InvokeMember(string name, ScriptValue instance, ScriptValue[] arguments)
    {
        // The instance is cast to kez, so a wrapped value of another type throws
        // InvalidCastException here.
        kez target = (kez)instance.__n9eef85fa4a3690657110e47c();

        // Either name of the first pair returns cgwi() wrapped by dawp. Either name of the second
        // pair passes the first argument as a string to cgwj and returns dawk().
        if ((name == StringTable.xlq(-320842582)) || (name == StringTable.xlq(-320249981)))
            return dawp(target.cgwi());
        else if ((name == StringTable.xlq(-320842682)) || (name == StringTable.xlq(-320249965)))
        {
            target.cgwj(arguments[0].ToString());
            return dawk();
        }

        return base.InvokeMember(name, instance, arguments);
    }
}
