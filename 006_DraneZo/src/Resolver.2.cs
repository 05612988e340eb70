/// <summary>
/// Resolve takes three values and returns nothing, and Clone returns another Resolver.
/// </summary>
internal interface Resolver
{
	void Resolve(wu p0, bod p1, qxb p2);

	Resolver Clone();
}
