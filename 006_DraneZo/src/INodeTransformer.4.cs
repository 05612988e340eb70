/// <summary>
/// Toggleable vnx transform by name and value, optionally with jagged int ranges.
/// </summary>
internal interface INodeTransformer
{
	bool IsEnabled();
	vnx Transform(vnx node, string name, string value);
	vnx Transform(vnx node, int[][] ranges, string name, string value);
}
