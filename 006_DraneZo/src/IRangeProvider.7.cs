/// <summary>
/// Exposes a single getter that returns a pwo range value.
/// </summary>
internal interface IRangeProvider
{
	pwo GetRange();
}
