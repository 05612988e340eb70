internal sealed class ResultDispatcher : ResultHandlerBase
{
	protected override void Dispatch()
	{
		// A value that is not an Outcome gives null here, so the next line throws.
		Outcome element = fqig() as Outcome;
		fqih().gdfu(element.ghuw());
	}
}
