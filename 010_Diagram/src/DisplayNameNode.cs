/// <summary>
/// Style sheet node whose display name is a fixed string-table entry.
/// </summary>
sealed class DisplayNameNode : StyleSheet2
{

	internal DisplayNameNode(ParentContext context) : base(context)
	{
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal override string GetDisplayName()
	{
		return StringTable.GetString2(-231361085);
	}

}
