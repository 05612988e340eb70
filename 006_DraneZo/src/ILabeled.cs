/// <summary>
/// Exposes a single string label.
/// </summary>
internal interface ILabeled
{
	string Label();
}
