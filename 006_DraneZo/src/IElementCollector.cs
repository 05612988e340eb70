/// <summary>
/// Accepts elements one at a time and returns a list of items.
/// </summary>
internal interface IElementCollector
{
	void Add(bcs element);

	System.Collections.Generic.List<aaby> GetItems();
}
