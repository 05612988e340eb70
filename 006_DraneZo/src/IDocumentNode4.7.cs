/// <summary>
/// Node contract over numeric values. The current value is read-only. Start, end, min, max, step
/// and default each have a getter and setter, and an item list can be read or replaced.
/// </summary>
internal interface IDocumentNode4 : IContentNode, PdfObject, IDocumentNode3
{
	INumericValue GetValue();
	INumericValue GetStart();
	void SetStart(INumericValue value);
	IItemList GetItems();
	void SetItems(IItemList items);
	INumericValue GetEnd();
	void SetEnd(INumericValue value);
	INumericValue GetMin();
	void SetMin(INumericValue value);
	INumericValue GetMax();
	void SetMax(INumericValue value);
	INumericValue GetStep();
	void SetStep(INumericValue value);
	INumericValue GetDefault();
	void SetDefault(INumericValue value);
}
