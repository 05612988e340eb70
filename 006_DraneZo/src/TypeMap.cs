/// <summary>
/// Exposes a TypeInfo to scripts as two read-write members: a boolean Compact flag and a Type
/// string. Each setter converts the incoming script value with Convert.ChangeType.
/// </summary>
internal sealed class TypeMap : ElementBinding<TypeInfo>
{
	public TypeMap(BindingContext context)
		: base(context)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string BindingName()
	{
		return StringTable.zlf(-880873746);
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string DisplayName()
	{
		return StringTable.zlf(-880878109);
	}

	protected override void RegisterMembers(AttributeRegistry<TypeInfo>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-880877659), MemberKind.ReadWrite, new global::System.Func<TypeInfo, ScriptValue2>(GetCompact), new global::System.Action<TypeInfo, ScriptValue2>(SetCompact));
		builder.cxuh(StringTable.zlf(-881136263), MemberKind.ReadWrite, new global::System.Func<TypeInfo, ScriptValue2>(GetTypeValue), new global::System.Action<TypeInfo, ScriptValue2>(SetTypeValue));
	}

	private ScriptValue2 GetCompact(TypeInfo target)
	{
		return cxub(target.Compact);
	}

	private void SetCompact(TypeInfo target, ScriptValue2 value)
	{
		// Converting to bool accepts "true" or "false" in any letter case, and maps a number to
		// true when it is non-zero, so 0 gives false and 2 gives true. A null value or any other
		// text throws.
		target.Compact = (bool)global::System.Convert.ChangeType(value.apuz(), typeof(bool));
	}

	private ScriptValue2 GetTypeValue(TypeInfo target)
	{
		return cxub(target.Type);
	}

	private void SetTypeValue(TypeInfo target, ScriptValue2 value)
	{
		// Unlike the bool setter, this one stores a null value as null instead of throwing.
		target.Type = (string)global::System.Convert.ChangeType(value.apuz(), typeof(string));
	}
}
