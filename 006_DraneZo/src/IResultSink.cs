internal interface IResultSink
{
	/// <summary>
	/// Accepts an IShapeVisitor.
	/// </summary>
	void Accept(IShapeVisitor visitor);
}
