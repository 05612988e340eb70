/// <summary>
/// Follows the same registration pattern for lf. The cached typeof(lf) is the target type, and the
/// same two StringTable keys as HtuDescriptor and WsDescriptor are registered read-write.
/// FunctionRegistry.ebgj is the container type.
/// </summary>
internal sealed class LfDescriptor : TypeRegistrationBase
{
	#pragma warning disable 1591

	private static readonly global::System.Type targetType;

	static LfDescriptor()
	{
		targetType = typeof(lf);
	}

	public override void RegisterAttributes()
	{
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
