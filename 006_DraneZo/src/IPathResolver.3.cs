/// <summary>
/// Maps a string to a page renderer.
/// </summary>
internal interface IPathResolver
{
	IPageRenderer Resolve(string p0);
}
