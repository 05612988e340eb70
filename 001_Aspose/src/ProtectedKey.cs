/*
 * Holds a DER sequence and returns its encoding through ToBytes. The nested SecureTransport keeps
 * a function wrapper together with two byte arrays, each wrapped as a BodyBlock when it is
 * constructed.
 */
#pragma warning disable CS1591

internal sealed class ProtectedKey
{
	private readonly DerSequence sequence;

	private ProtectedKey(DerSequence value)
	{
		sequence = value;
	}

	public byte[] ToBytes()
	{
		return sequence.ToBytes();
	}

	public sealed class SecureTransport
	{
		private readonly FunctionWrapper function;

		private readonly BodyBlock firstBlock;

		private readonly BodyBlock secondBlock;

		private CellRangeExpression firstExpression;

		private CellRangeExpression secondExpression;

		public SecureTransport(FunctionWrapper wrapper, byte[] first, byte[] second)
		{
			function = wrapper;
			firstBlock = ByteArrayAdapter.WrapBytes(first);
			secondBlock = ByteArrayAdapter.WrapBytes(second);
		}
	}
}
