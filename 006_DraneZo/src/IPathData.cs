/// <summary>
/// Keyed holder of property, settings and metric maps, with setters for properties, node points,
/// names and markers, and a style step taking a graphics context.
/// </summary>
internal interface IPathData
{
	INamedNode GetKey();

	IAttributeMap3 GetProperties();

	IAttributeMap3 GetSettings();

	IAttributeMap3 GetMetrics();

	void SetProperty(INamedNode key, IPropertyValue value);

	void AddStyle(INodeList3 nodes, IGraphicsContext context);

	void SetPoints(INodeList3 nodes, double[] points);

	void SetNames(string[] names);

	void SetMarkers(INodeList3 nodes, IVectorGeometry[] markers);
}
