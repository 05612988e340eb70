/// <summary>
/// Holds a header, a body and a footer block, and exposes them as three child nodes in header,
/// body, footer order. Each node has the same first and last looked-up strings and its own name
/// string, and a block that was never set goes in as null. It reports no tables and returns a new
/// empty array on every call.
/// </summary>
internal sealed class ReportSection4 : IBlockProvider
{
	internal HeaderBlock2 GetHeader()
	{
		return this.header;
	}

	internal void SetHeader(HeaderBlock2 value)
	{
		this.header = value;
	}

	internal BodyBlock GetBody()
	{
		return this.body;
	}

	internal void SetBody(BodyBlock value)
	{
		this.body = value;
	}

	internal FooterBlock2 GetFooter()
	{
		return this.footer;
	}

	internal void SetFooter(FooterBlock2 value)
	{
		this.footer = value;
	}

	public QualifiedName2[] GetTables()
	{
		return new QualifiedName2[0];
	}

	public ChildNode[] GetGlyphs()
	{
		return new ChildNode[]
		{
			new ChildNode(StringTable5.Lookup(-845107411), StringTable5.Lookup(-845109022), this.header, StringTable5.Lookup(-845107405)),
			new ChildNode(StringTable5.Lookup(-845107411), StringTable5.Lookup(-845109004), this.body, StringTable5.Lookup(-845107405)),
			new ChildNode(StringTable5.Lookup(-845107411), StringTable5.Lookup(-845109115), this.GetFooter(), StringTable5.Lookup(-845107405))
		};
	}

	private HeaderBlock2 header;

	private BodyBlock body;

	private FooterBlock2 footer;
}
