/*
 * Wraps the context of a BlockSource, which must be an EncodedBlock2. Any other context throws
 * IOException with a table message followed by the context's text, or by nothing when the context
 * is null.
 */
using System.IO;



internal sealed class ContextAdapter : ICustomElement
{
	private readonly EncodedBlock2 block;

	public ContextAdapter(BlockSource source)
	{
		ContextBase2 context = source.bxqz();
		EncodedBlock2 encoded = context as EncodedBlock2;
		if (encoded == null)
		{
			string message = StringTable.xjd(-301780050);
			ContextBase2 actual = context;
			string str;
			if (context == null)
			{
				str = null;
			}
			else
			{
				str = actual.ToString();
			}
			throw new IOException(message + str);
		}
		this.block = encoded;
	}

	public BlockKey GetWrappedValue()
	{
		return this.block.bmcx();
	}
}
