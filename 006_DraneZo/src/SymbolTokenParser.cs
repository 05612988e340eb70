/// <summary>
/// Turns a measurement token into a CssLength3 with the same number, mapping codes 44, 63, 45, 46
/// to units 28, 35, 29, 30 and rejecting others.
/// </summary>
internal abstract class SymbolTokenParser : PropertyHandlerBase
{
	public override CssValue3 ComputeValue(IMeasurement node, StyleEngine parser)
	{
		switch (node.GetInt16())
		{
		case 44:
			return new CssLength3(node.GetSingle(), 28);
		case 63:
			return new CssLength3(node.GetSingle(), 35);
		case 45:
			return new CssLength3(node.GetSingle(), 29);
		case 46:
			return new CssLength3(node.GetSingle(), 30);
		default:
			throw CharUtils.InvalidValue(node.GetInt16());
		}
	}
}
