/// <summary>
/// A single query that tells whether the end of the stream has been reached.
/// </summary>
internal interface IEndOfStream
{
	bool IsEndOfStream();
}
