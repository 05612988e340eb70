internal sealed class BinaryHeaderBuilder : BitInputReader
{
	protected override BinaryHeader ReadNextBlock()
	{
		// The whole buffer is offered to the read, and the count actually read is stored, which
		// may be less than the buffer length.
		int length = this.GetSource().abnp(this.GetBuffer(), 0, this.GetBuffer().Length);
		return new BinaryHeader
		{
			evbd = true,
			evbe = length
		};
	}
}
