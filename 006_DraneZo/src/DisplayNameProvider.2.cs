/*
 * Supplies a fixed error label about a failure parsing Java code.
 */
using System;

[Serializable]
internal sealed class DisplayNameProvider : ActionRegistry2
{
	public override string GetLabel()
	{
		return "There was an error parsing Java code.";
	}
}
