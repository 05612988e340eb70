/// <summary>
/// Supplies one float length through a parameterless GetLength call.
/// </summary>
internal interface IScalarSource
{
float GetLength();
}
