/// <summary>
/// Registers smf with five read-write attribute keys. The list opens with the first key
/// MqsDescriptor registers and closes with the pair HtuDescriptor and LfDescriptor also register.
/// typeof(smf) is cached by the static constructor, and FunctionRegistry.ebgj is the container
/// type.
/// </summary>
internal sealed class SmfDescriptor : TypeRegistrationBase
{
	#pragma warning disable 1591

	private static readonly global::System.Type targetType;

	static SmfDescriptor()
	{
		targetType = typeof(smf);
	}

	public override void RegisterAttributes()
	{
		eyvu(StringTable.xmn(-75355569), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75346235), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354184), RegistrationKind.ReadWrite);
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
