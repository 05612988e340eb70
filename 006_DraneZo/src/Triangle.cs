/// <summary>
/// Three short vertex indices. FromArray reads triangle number index from a flat array that stores
/// three indices per triangle, so index 2 reads elements 6, 7 and 8.
/// </summary>
internal struct Triangle
{
	public readonly short secondIndex;

	public readonly short firstIndex;

	public readonly short thirdIndex;

	public Triangle(short first, short second, short third)
	{
		firstIndex = first;
		secondIndex = second;
		thirdIndex = third;
	}

	public static Triangle FromArray(short[] indices, int index)
	{
		index *= 3;
		return new Triangle(indices[index], indices[index + 1], indices[index + 2]);
	}
}
