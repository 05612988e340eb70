/// <summary>
/// Document part that exposes an integer array through GetIndices.
/// </summary>
internal interface IIndexArrayHolder : IDocPart

{
	int[] GetIndices();

}
