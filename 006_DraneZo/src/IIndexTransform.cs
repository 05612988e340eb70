/// <summary>
/// Maps an integer index through an nlq mapping to another index.
/// </summary>
internal interface IIndexTransform
{
	int MapIndex(int index, nlq mapping);
}
