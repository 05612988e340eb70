/// <summary>
/// Emits a stored byte array as a FunctionObject's content: WriteContent writes the whole array
/// ahead of the base content, WriteParameters writes six entries including the constructor's k and
/// length, and CreateDescriptor returns DeflateOptions built from k when the global filter mode is
/// Default or Compact.
/// </summary>
internal sealed class ByteContentWriter : FunctionObject
{
	private readonly byte[] content;

	private readonly int k;

	private readonly int length;

	internal ByteContentWriter(DocumentContext5 dataStream, byte[] ccittParams, int k, int len)
		: base(dataStream)
	{
		content = ccittParams;
		this.k = k;
		length = len;
	}

	public override void WriteContent(AttributeWriter writer)
	{
		Write(content, 0, content.Length);
		base.WriteContent(writer);
	}

	internal override void WriteParameters(AttributeWriter writer)
	{
		writer.WriteEntry(StringTable5.Lookup(-845089562), StringTable5.Lookup(-845087283));
		writer.WriteEntry(StringTable5.Lookup(-845088995), StringTable5.Lookup(-845085613));
		writer.WriteEntry(StringTable5.Lookup(-845085594), k);
		writer.WriteEntry(StringTable5.Lookup(-845085591), length);
		writer.WriteEntry(StringTable5.Lookup(-845088677), StringTable5.Lookup(-845085649));
		writer.WriteEntry(StringTable5.Lookup(-845089030), 8);
	}

	internal override StreamFilter CreateDescriptor()
	{
		FilterMode mode = Registry3.GetOptions().GetFilterMode();
		if (mode == FilterMode.Default || mode == FilterMode.Compact)
		{
			DeflateOptions options = new DeflateOptions();
			options.SetStrategyBits(8);
			options.SetMemoryLevel(k);
			options.SetWindowSize(1);
			options.SetStrictMode(true);
			return options;
		}
		// Other filter modes fall back to the base descriptor, though WriteParameters still writes
		// k either way.
		return base.CreateDescriptor();
	}
}
