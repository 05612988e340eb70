/// <summary>
/// Contract with a single Run method that takes no arguments and returns nothing.
/// </summary>
internal interface IActionMarker
{
	void Run();
}
