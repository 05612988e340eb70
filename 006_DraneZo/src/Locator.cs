/// <summary>
/// Exposes one qle value through Location.
/// </summary>
internal interface Locator
{
	qle Location();
}
