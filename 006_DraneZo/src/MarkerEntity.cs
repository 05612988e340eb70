/// <summary>
/// Serializable NodeRegistry subtype whose display name is a fixed string-table entry.
/// </summary>
[System.Serializable]
internal sealed class MarkerEntity : NodeRegistry
{
	public override string GetDisplayName()
	{
		return StringTable2.GetString2(2121797428);
	}
}
