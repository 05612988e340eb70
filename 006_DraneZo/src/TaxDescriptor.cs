/*
 * Describes tax to RegistrationBase. The static constructor caches typeof(tax) for WrappedType,
 * and RegisterMetadata passes twelve StringTable names to anfa, every one of them read-write.
 */
using System;
internal sealed partial class TaxDescriptor : RegistrationBase
{
	static TaxDescriptor()
	{
		bmkh = typeof(tax);
	}

	public override void RegisterMetadata()
	{
		anfa(StringTable.xlq(-319912403), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320487655), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-319919262), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320487625), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320491324), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320491312), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320491285), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320491386), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320491375), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320491349), AccessLevel.ReadWrite);
		// These are the same two trailing names that most descriptors in this set register. The
		// ten names before them belong only to this list.
		anfa(StringTable.xlq(-320096325), AccessLevel.ReadWrite);
		anfa(StringTable.xlq(-320488149), AccessLevel.ReadWrite);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override System.Type WrappedType()
	{
		return bmkh;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override System.Type ContainerType()
	{
		return HostObjectBinding.hdkType;
	}
}
