/*
 * Scans bytes into a number: OnCharacter collects each byte as ASCII text in a buffer, and
 * OnComplete parses the buffer into the value through ByteClassifier.ParseDouble. The hooks that
 * accept bytes use ByteClassifier.IsNumberChar plus a one-time allowance for a decimal point.
 * Reset restores the buffer and the decimal flags before each scan.
 */
using System.Text;

internal sealed class NumberScanner : DecoderBase
{
	private double value;
	private System.Text.StringBuilder buffer;
	private bool allowDecimal;
	private bool seenDecimal;
	public NumberScanner(DecoderBase baseState, byte[] characters) : base(baseState, characters)
	{
		startSequences = new byte[][] {};
		endSequences = new byte[][] {};
		buffer = new System.Text.StringBuilder();
	}
	public double GetValue()
	{
		return value;
	}
	public void SetValue(double n)
	{
		value = n;
	}
	public override void Reset()
	{
		// The value stays double.MinValue until OnComplete parses the buffer.
		value = double.MinValue;
		buffer = new System.Text.StringBuilder();
		allowDecimal = true;
		seenDecimal = false;
		base.Reset();
	}
	protected override bool IsTerminator(int pos, out byte[] terminatingCharacterSequence, out int step)
	{
		step = -1;
		terminatingCharacterSequence = null;
		// Returns true with step set to pos and an empty sequence when the byte at pos is a number
		// character.
		if (ByteClassifier.IsNumberChar(data, pos))
		{
			step = pos;
			terminatingCharacterSequence = new byte[0];
			return true;
		}
		return false;
	}
	protected override byte[] GetSkipSequence(int pos, out int step)
	{
		step = -1;
		if (ByteClassifier.IsNumberChar(data, pos))
		{
			return null;
		}
		// Byte 46 is the ASCII period. Only the first one is accepted, so in "3.1.4" the second
		// period ends the number.
		if (allowDecimal && !seenDecimal && data[pos] == 46)
		{
			seenDecimal = true;
			return null;
		}
		// Any other byte returns an empty sequence with step set to one before pos.
		step = pos - 1;
		return new byte[0];
	}
	protected override void OnCharacter(int pos)
	{
		// Appends exactly one byte, decoded as ASCII, before the base handling runs.
		buffer.Append(Encoding.ASCII.GetString(new byte[] { data[pos] }));
		base.OnCharacter(pos);
	}
	protected override void OnComplete()
	{
		value = ByteClassifier.ParseDouble(buffer.ToString());
		base.OnComplete();
	}
}
