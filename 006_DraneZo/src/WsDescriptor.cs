/// <summary>
/// Registers ws with the two read-write attribute keys also used by HtuDescriptor and LfDescriptor.
/// It caches typeof(ws) once in the static constructor and names FunctionRegistry.ebgj as the
/// container.
/// </summary>
internal sealed class WsDescriptor : TypeRegistrationBase
{
	#pragma warning disable 1591

	private static readonly global::System.Type targetType;

	static WsDescriptor()
	{
		targetType = typeof(ws);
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
