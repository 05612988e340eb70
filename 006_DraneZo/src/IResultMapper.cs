/// <summary>
/// Maps a source onto a result object and returns a result.
/// </summary>
internal interface IResultMapper
{
	rqy Map(wyz source, rqy result);
}
