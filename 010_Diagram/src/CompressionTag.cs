/// <summary>
/// A LabeledIntToken fixed by constants: 1, a looked-up label, and 1073742038.
/// </summary>
internal sealed class CompressionTag : LabeledIntToken
{
	public CompressionTag() : base(1, StringTable.GetString2(-231464968), 1073742038)
	{
	}
}
