internal sealed class ArrayCollectionBuilder : TensorOperation
{
	public ArrayCollection CreateCollection(int[] shape)
	{
		// The single argument is the rank: shape {2, 3} passes 2.
		ArrayCollection collection = (ArrayCollection)(object)ExecuteWithArgs(new ArrayLength[] { (ArrayLength)shape.Length }, (ArrayLength)this);
		FillFromArray(collection, shape);
		return collection;
	}
}
