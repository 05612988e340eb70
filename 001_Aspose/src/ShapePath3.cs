/*
 * Pairs a BoundPair with a long value, either parsed from references against shared variables and
 * references or given directly as numbers.
 */
using System.Collections;

internal sealed class ShapePath3
{
	public readonly BoundPair Identity;

	public readonly long Hash;

	public ShapePath3(string firstRef, string secondRef, string valueRef, IDictionary variables, ArrayList references)
	{
		Identity = new BoundPair(firstRef, secondRef, variables, references);
		Hash = ShapeGeometry3.ParseReference(valueRef, variables, references);
	}

	public ShapePath3(long first, long second, long value)
	{
		Identity = new BoundPair(first, second);
		Hash = value;
	}
}
