using System;

[Serializable]
internal sealed class LabelProvider3 : ActionRegistry2
{
	/// <summary>
	/// Action registry entry that only supplies its label from the string table.
	/// </summary>
	public override string GetLabel()
	{
		return StringTable5.Lookup(-845025635);
	}
}
