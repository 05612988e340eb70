/*
 * Supplies as its label a string looked up from StringTable5 by a fixed key.
 */
using System;

[Serializable]
internal sealed class LabelProvider4 : ActionRegistry2
{
	public override string GetLabel()
	{
		return StringTable5.Lookup(-845025545);
	}
}
