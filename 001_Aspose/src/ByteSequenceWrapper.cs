/// <summary>
/// Gives read access to the owner's kzb array: its length, or 0 while the array is null, and each
/// element by index.
/// </summary>
internal sealed class ByteSequenceWrapper
{
	internal ByteSequenceWrapper(ShapeRenderer3 owner)
	{
		this.owner = owner;
	}

	public int GetLength()
	{
		if (this.owner.kzb == null)
		{
			return 0;
		}
		return this.owner.kzb.Length;
	}

	[System.Runtime.CompilerServices.IndexerName("Value")]
	public int this[int index]
	{
		get
		{
			return this.owner.kzb[index];
		}
	}

	private readonly ShapeRenderer3 owner;
}
