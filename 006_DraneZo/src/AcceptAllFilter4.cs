/*
 * Implements IValidatable with an IsValid that returns true on every call, without checks.
 */
using System;

internal sealed class AcceptAllFilter4 : IValidatable
{
	public Boolean IsValid()
	{
		return true;
	}
}
