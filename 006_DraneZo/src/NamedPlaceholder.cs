/*
 * Operator whose only behaviour here is to report its looked-up name.
 */
using System;

[Serializable]
internal sealed class NamedPlaceholder : ActionRegistry2
{
	public override string GetOperatorName()
	{
		return StringTable5.Lookup(-845025587);
	}
}
