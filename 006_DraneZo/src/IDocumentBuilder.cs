/// <summary>
/// Builder contract over a property accessor, with add and remove pairs for bookmarks, listeners,
/// filters and elements, and add-only calls for actions, annotations, layers, nodes, shapes,
/// regions and transforms. Values and tags are untyped objects, and SetProperty pairs an object key
/// with a dynamic array of values. InsertAt takes the same node and value as Insert plus a bool
/// named before. Clear and Finish take no arguments.
/// </summary>
internal interface IDocumentBuilder : IPropertyAccessor
{
	void AddBookmark(ComponentState bookmark);
	void RemoveBookmark(ComponentState bookmark);
	void AddAction(Dimensions2 action);
	void AddAnnotation(ColorMatchOption annotation);
	void SetValue(object value);
	void AddLayer(LayoutBox2 layer);
	void SetTag(object tag);
	void SetProperty(object key, DynamicArray<object> values);
	void AddListener(DynamicArray<object> listener);
	void SetStyle(Owner2 style);
	void AddNode(GridLayout3 node);
	void AddShape(PageLayout5 shape);
	void AddRegion(Cluster region);
	void InsertAt(ChartNode node, object value, bool before);
	void Clear();
	void RemoveListener(DynamicArray<object> listener);
	void SetAttribute(string name, object value);
	void AddFilter(Command filter);
	void RemoveFilter(Command filter);
	void AddTransform(Glyph2 transform);
	void AddElement(RouteGroup element);
	void RemoveElement(RouteGroup element);
	void Insert(ChartNode node, object value);
	void Finish();
}
