/// <summary>
/// Reports an integer length through a single call.
/// </summary>
internal interface ILengthProvider
{
	int GetLength();
}
