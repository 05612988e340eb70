/// <summary>
/// A content item that exposes its operator, name, value, and closed, filled, stroked and clipping
/// flags.
/// </summary>
internal interface IContentOperator : ContentItem2
{
	DraneZo.Operator GetOperator();

	bool IsClosed();

	bool IsFilled();

	bool IsStroked();

	bool IsClipping();

	string GetName();

	string GetValue();
}
