/// <summary>
/// Named node collection of string-keyed PdfObject pairs that also exposes color space, pattern and
/// shading, each through a different interface type.
/// </summary>
internal interface IColorSource : INamedNodeCollection, PdfObject, INodeContainer, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
{
	INamedValue GetColorSpace();

	INodeTree GetPattern();

	ISettingsStore GetShading();
}
