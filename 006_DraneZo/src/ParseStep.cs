/*
 * A serializable action registry entry whose description is a fixed table string.
 */
using System;

[Serializable]
internal sealed class ParseStep : ActionRegistry2
{
	public override string GetDescription()
	{
		return StringTable5.Lookup(-845029864);
	}
}
