/// <summary>
/// Stores a byte level fixed at construction and writes it after a prefix: values below 16 as a
/// number, 16 as '*', and anything higher as '-'.
/// </summary>
internal abstract class CountSource2 : ElementBase14
{
	internal CountSource2(byte level, NodeKind9 kind) : base(kind)
	{
		this.level = level;
	}

	internal byte GetLevel()
	{
		return this.level;
	}

	internal void WriteLevel(DocumentPrinter printer, string prefix)
	{
		printer.AppendPrefixed(prefix);
		if (this.level < 16)
		{
			printer.AppendInt(this.level);
			return;
		}
		printer.AppendChar((this.level == 16) ? '*' : '-');
	}

	private byte level;
}
