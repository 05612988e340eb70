/// <summary>
/// A NamedItemCollection7 whose owner name is a fixed string table entry.
/// </summary>
internal sealed class LabelNode : NamedItemCollection7
{
	internal LabelNode(ParentContext diag) : base(diag)
	{
	}

	internal override string GetOwnerName()
	{
		return StringTable.GetString2(-231446283);
	}
}
