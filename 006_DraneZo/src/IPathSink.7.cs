/// <summary>
/// Declares two Accept overloads, one for each visitor type.
/// </summary>
internal interface IPathSink
{
	void Accept(zxa visitor);

	void Accept(mw visitor);
}
