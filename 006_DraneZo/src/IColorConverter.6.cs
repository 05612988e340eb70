/// <summary>
/// Try-style conversions of a node reference to RGB or CMYK that return success and write the
/// result through a ref parameter.
/// </summary>
internal interface IColorConverter
{
	bool TryConvertToRgb(NodeRef source, ref IPropertyHolder result);

	bool TryConvertToCmyk(NodeRef source, ref CmykColor result);
}
