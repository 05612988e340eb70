internal sealed class ColumnIndexFunction : PathElement
{
	public override int GetSize()
	{
		return 1;
	}

	public override bool IsContextDependent()
	{
		return true;
	}

	/// <summary>
	/// Looks up a column by name and returns the source's value at that index; a null name or an
	/// unknown column throws.
	/// </summary>
	public override Value2 Evaluate(Value2[] arguments, ScopeContext scope)
	{
		string columnName = arguments[0].AsString();
		if (columnName == null)
		{
			throw new LabelledItem(StringDecoder2.GetString(1579523703));
		}
		int index = ColumnResolver.GetIndex(columnName);
		if (index < 0)
		{
			throw new LabelledItem(StringDecoder2.GetString(1579523227) + columnName);
		}
		return scope.GetSource().GetValue(index);
	}
}
