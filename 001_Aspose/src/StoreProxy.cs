/*
 * Forwards SetScope to an owned generator. Scope returns that generator's pair with the named
 * reference rebuilt around a normalized reference, and passes the domain through unchanged.
 */
using System;

internal sealed class StoreProxy : IScopeHolder
{
	private readonly EcKeyPairGenerator2 generator = new EcKeyPairGenerator2();

	public StoreProxy()
	{
	}

	public void SetScope(RecordBase3 c)
	{
		this.generator.SetScope(c);
	}

	public OperandPair Scope()
	{
		OperandPair pair = this.generator.Scope();
		NamedReference reference = (NamedReference)pair.GetLeft();
		EcDomain domain = (EcDomain)pair.GetRight();
		reference = new NamedReference(reference.GetAlgorithm(), reference.GetReference().Normalize(), reference.GetParameters());
		return new OperandPair(reference, domain);
	}
}
