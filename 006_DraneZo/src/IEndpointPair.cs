/// <summary>
/// Supplies two IGraphicsState values, one for the start and one for the end.
/// </summary>
internal interface IEndpointPair
{
	IGraphicsState GetStart();

	IGraphicsState GetEnd();
}
