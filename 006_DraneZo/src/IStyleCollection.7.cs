/// <summary>
/// Enumerates string keys paired with IPdfObject values and also implements INamedValues,
/// ISymbolMap and INodeInfo. It adds eleven getter and setter pairs, each typed INumericValue2, for
/// fonts, colors, shadings, patterns, XObjects, ExtGStates, properties, links, outlines, widgets
/// and layers.
/// </summary>
internal interface IStyleCollection : INamedValues, ISymbolMap, IPdfObject, INodeInfo, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>>, System.Collections.IEnumerable
{
	INumericValue2 GetFonts();

	void SetFonts(INumericValue2 value);

	INumericValue2 GetColors();

	void SetColors(INumericValue2 value);

	INumericValue2 GetShadings();

	void SetShadings(INumericValue2 value);

	INumericValue2 GetPatterns();

	void SetPatterns(INumericValue2 value);

	INumericValue2 GetXObjects();

	void SetXObjects(INumericValue2 value);

	INumericValue2 GetExtGStates();

	void SetExtGStates(INumericValue2 value);

	INumericValue2 GetProperties();

	void SetProperties(INumericValue2 value);

	INumericValue2 GetLinks();

	void SetLinks(INumericValue2 value);

	INumericValue2 GetOutlines();

	void SetOutlines(INumericValue2 value);

	INumericValue2 GetWidgets();

	void SetWidgets(INumericValue2 value);

	INumericValue2 GetLayers();

	void SetLayers(INumericValue2 value);
}
