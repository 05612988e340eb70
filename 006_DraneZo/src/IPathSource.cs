/// <summary>
/// Stream source that also reports a path string through GetPath.
/// </summary>
internal interface IPathSource : IStreamSource

{
	string GetPath();

}
