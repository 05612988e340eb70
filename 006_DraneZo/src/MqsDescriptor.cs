/// <summary>
/// Registers mqs for scripting. The static constructor caches typeof(mqs) once, and
/// RegisterAttributes adds three read-write attribute keys, the first of which SmfDescriptor also
/// registers. GetContainerType returns FunctionRegistry.ebgj.
/// </summary>
internal sealed class MqsDescriptor : TypeRegistrationBase
{
	#pragma warning disable 1591

	private static readonly global::System.Type targetType;

	static MqsDescriptor()
	{
		targetType = typeof(mqs);
	}

	public override void RegisterAttributes()
	{
		eyvu(StringTable.xmn(-75355569), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355524), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355537), RegistrationKind.ReadWrite);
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
