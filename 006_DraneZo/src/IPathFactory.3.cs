/// <summary>
/// Creates a PathShape for a given float tolerance.
/// </summary>
internal interface IPathFactory
{
	PathShape CreatePath(float tolerance);
}
