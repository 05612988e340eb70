/// <summary>
/// Loads a result from a source object of any kind.
/// </summary>
internal interface IMediaSource2
{
	fbc Load(object source);
}
