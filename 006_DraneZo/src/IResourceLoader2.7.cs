/// <summary>
/// Loads a ysj from either a stream or a string, each with a further string and an lfw.
/// </summary>
internal interface IResourceLoader2
{
	ysj Load(System.IO.Stream p0, string p1, lfw p2);

	ysj Load(string p0, string p1, lfw p2);
}
