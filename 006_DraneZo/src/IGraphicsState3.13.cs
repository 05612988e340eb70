/// <summary>
/// Reports brush, pen, style, path and transform objects and a bool visibility flag.
/// </summary>
internal interface IGraphicsState3
{
	iox GetBrush();

	MemberKinds GetPen();

	hmm GetStyle();

	bool IsVisible();

	eki GetPath();

	yzq GetTransform();
}
