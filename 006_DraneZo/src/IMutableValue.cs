/// <summary>
/// Assigns a Vertex and returns a Vertex, and can clone itself.
/// </summary>
internal interface IMutableValue
{
	Vertex Assign(Vertex value);

	IMutableValue Clone();
}
