/// <summary>
/// Registers nyf for scripting with a long list of read-write attribute keys, including the pair
/// most descriptors here share, and adds functions of its own. EvaluateFunction casts the target's
/// abcg value to nyf, then matches the function name against StringTable entries. Either of two
/// names returns dptd wrapped by bmmu, calling dptd a second time for the wrapped value, or bmmq
/// when dptd is null. Either of two other names passes args[0].ToString() to dpte and returns bmmp.
/// Any other name goes to the base class.
/// </summary>
internal sealed class NyfDescriptor : TypeRegistrationBase
{
	#pragma warning disable 1591

	private static readonly global::System.Type targetType;

	static NyfDescriptor()
	{
		targetType = typeof(nyf);
	}

	public override void RegisterAttributes()
	{
		eyvu(StringTable.xmn(-74987783), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75335600), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74625630), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354229), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74800734), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74801058), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74613909), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74531327), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897141), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75310135), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75356270), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75356204), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974787), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354382), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354391), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354396), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75354605), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75343870), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74987928), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355198), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74654160), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74710698), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-75355184), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974812), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897748), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74893331), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897088), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74897035), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74987928), RegistrationKind.ReadWrite);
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

	protected override ScriptValue EvaluateFunction(string function, ScriptValue target, ScriptValue[] args)
	{
		var local = (nyf)target.abcg();
		if ((function == StringTable.xmn(-74987799)) || (function == StringTable.xmn(-74974821)))
		{
			return local.dptd() != null ? bmmu(local.dptd()) : bmmq();
		}
		if ((function == StringTable.xmn(-74988003)) || (function == StringTable.xmn(-74974834)))
		{
			local.dpte(args[0].ToString());
			return bmmp();
		}
		return base.EvaluateFunction(function, target, args);
	}

	#pragma warning restore 1591
}
