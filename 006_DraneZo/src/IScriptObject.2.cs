/// <summary>
/// Counter-based object with indexed items, a target, layout info, store access, an enable switch
/// and range assignment.
/// </summary>
internal interface IScriptObject : ICounter2
{
	object GetAt(int index);

	object GetTarget();

	ILayoutInfo GetLayoutInfo();

	IObjectStore GetStore();

	void SetEnabled(bool enabled);

	object GetItem(int index);

	string DescribeItems(object first, object second);

	void SetRange(object target, int start, int count, object value);
}
