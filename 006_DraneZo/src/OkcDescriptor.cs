/// <summary>
/// Registers okc with three read-write attribute keys. The last two are the pair that every
/// TypeRegistrationBase descriptor here except MqsDescriptor also registers. typeof(okc) is cached
/// statically, and FunctionRegistry.ebgj serves as the container.
/// </summary>
internal sealed class OkcDescriptor : TypeRegistrationBase
{
	#pragma warning disable 1591

	private static readonly global::System.Type targetType;

	static OkcDescriptor()
	{
		targetType = typeof(okc);
	}

	public override void RegisterAttributes()
	{
		eyvu(StringTable.xmn(-74876735), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override global::System.Type GetTargetType()
	{
		return targetType;
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	protected override global::System.Type GetContainerType()
	{
		return FunctionRegistry.ebgj;
	}

	#pragma warning restore 1591
}
