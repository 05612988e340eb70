/// <summary>
/// Fills a newly allocated array of the requested size through the wrapped source.
/// </summary>
internal sealed class RandomBytesProvider : CellLink
{
	private readonly hvi source;

	internal RandomBytesProvider(hvi source)
	{
		this.source = source;
	}

	public byte[] ReadBytes(int count)
	{
		byte[] bytes = new byte[count];
		source.upa(bytes);
		return bytes;
	}
}
