/// <summary>
/// ReadKey and ExportKey both return azoa(); GetKeyBytes returns the stored keyBytes array.
/// </summary>
internal sealed class KeyMaterial : SourceHolderBase
{
	private readonly byte[] keyBytes;

	public byte[] ReadKey()
	{
		return azoa();
	}

	internal byte[] GetKeyBytes()
	{
		return keyBytes;
	}

	public byte[] ExportKey()
	{
		return azoa();
	}
}
