/*
 * Decodes a byte run through DecoderBase, gathering every non-space byte passed to AppendCharAt
 * into a builder and publishing it as decodedText when Finish runs. The reset override clears both
 * fields so one instance can be reused.
 */
using System.Text;

internal sealed class CallHandler : DecoderBase
{
	private string decodedText;

	private StringBuilder builder;

	public CallHandler(DecoderBase parent, byte[] data)
		: base(parent, data)
	{
		// dmef holds five byte arrays from table lookups, and the end check below compares against
		// the first byte of entries 0, 3 and 4.
		dmeg = new byte[0][];
		dmef = new byte[5][]
		{
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844756260)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844751017)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844752421)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753817)),
			Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753847))
		};
		builder = new StringBuilder();
	}

	public string GetDecodedText()
	{
		return decodedText;
	}

	public void SetDecodedText(string text)
	{
		decodedText = text;
	}

	public override void __n9d2197e2c4a7425accd1acb8()
	{
		// Clears the result and the builder before the base reset, so text from an earlier run
		// does not carry into the next.
		decodedText = null;
		builder = new StringBuilder();
		base.__n9d2197e2c4a7425accd1acb8();
	}

	protected override bool TryGetNextBytes(int position, out byte[] bytes, out int next)
	{
		// Consumes nothing: next stays at position, bytes is empty, and the call always reports
		// success.
		next = position;
		bytes = new byte[0];
		return true;
	}

	protected override byte[] __n2d8fce3c9fa8925660d5dfad(int position, out int end)
	{
		byte[] result = base.__n2d8fce3c9fa8925660d5dfad(position, out end);
		// The match keeps its end only when the byte there is the first byte of one of those three
		// entries; otherwise end becomes position - 1, so position 10 gives end 9.
		if (result != null && dmei[end] != Encoding.ASCII.GetBytes(StringTable5.Lookup(-844756260))[0] && dmei[end] != Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753817))[0] && dmei[end] != Encoding.ASCII.GetBytes(StringTable5.Lookup(-844753847))[0])
		{
			end = position - 1;
		}
		return result;
	}

	protected override void AppendCharAt(int index)
	{
		// Byte 32 is the ASCII space, so spaces still reach the base handler but never enter the
		// collected text.
		if (dmei[index] != 32)
		{
			builder.Append(Encoding.ASCII.GetString(new byte[1] { dmei[index] }));
		}
		base.AppendCharAt(index);
	}

	protected override void Finish()
	{
		// The text is captured before dmew and the base Finish run.
		decodedText = builder.ToString();
		dmew(false);
		base.Finish();
	}
}
