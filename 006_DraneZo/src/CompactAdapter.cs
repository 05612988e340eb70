/// <summary>
/// Exposes a CompactListElement's Compact flag to scripts as a single read-write property. Reads
/// box the bool before wrapping it. Writes pass the raw script value through Convert.ChangeType to
/// bool, so true or "True" succeed and any nonzero number gives true. A null raw value throws
/// InvalidCastException, and the string "1" throws FormatException.
/// </summary>
internal sealed class CompactAdapter : ElementBinding<CompactListElement>
{
	public CompactAdapter(BindingContext context)
		: base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Key()
	{
		return StringTable.Get(-880879509);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string Label()
	{
		return StringTable.Get(-880878109);
	}

	protected override void RegisterMembers(AttributeRegistry<CompactListElement>.Builder builder)
	{
		builder.AddProperty(StringTable.Get(-880877659), MemberKind.ReadWrite, new System.Func<CompactListElement, ScriptValue2>(GetCompact), new System.Action<CompactListElement, ScriptValue2>(SetCompact));
	}

	private ScriptValue2 GetCompact(CompactListElement element)
	{
		return ToScriptValue((object)element.Compact);
	}

	private void SetCompact(CompactListElement element, ScriptValue2 value)
	{
		element.Compact = (bool)System.Convert.ChangeType(value.GetRawValue(), typeof(bool));
	}
}
