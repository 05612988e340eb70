/// <summary>
/// Wraps an int array passed through ArrayCopier, with equality and hash both computed from the
/// array contents. Count returns the last element, so it throws if the stored array is empty.
/// </summary>
internal sealed class IntArrayKey : ICountedIndices
{
	protected readonly int[] values;

	internal IntArrayKey(int[] i)
	{
		values = ArrayCopier.Clone(i);
	}

	public int Count()
	{
		return values[values.Length - 1];
	}

	public int[] Indices()
	{
		return ArrayCopier.Clone(values);
	}

	public override bool Equals(object o)
	{
		if (object.ReferenceEquals(this, o))
			return true;

		IntArrayKey ik = o as IntArrayKey;

		if (ik == null)
			return false;

		return ArrayCopier.AreEqual(this.values, ik.values);
	}

	public override int GetHashCode()
	{
		return ArrayCopier.ComputeHashCode(values);
	}
}
