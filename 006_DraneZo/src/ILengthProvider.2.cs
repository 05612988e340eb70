/// <summary>
/// Reports an int length through one parameterless method.
/// </summary>
internal interface ILengthProvider
{
	int GetLength();
}
