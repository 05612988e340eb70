/*
 * An operator whose only behaviour is to return its looked-up name.
 */
using System;
using DraneZo.Operators;

[Serializable]
internal sealed class NamedOperation : ActionRegistry2
{
	public override string OperationName()
	{
		return StringTable5.Lookup(-845029679);
	}
}
