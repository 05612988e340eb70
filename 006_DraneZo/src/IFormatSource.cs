/// <summary>
/// Exposes a single getter that returns an lmo format value.
/// </summary>
internal interface IFormatSource
{
	lmo GetFormat();
}
