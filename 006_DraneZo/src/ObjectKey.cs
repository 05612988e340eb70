/*
 * A "Pattern" operation whose Process replaces the shared ByteReaderBase.Current with a new
 * SegmentedText2.
 */
using System;

[Serializable]
internal sealed class ObjectKey : ByteReaderBase
{
	public override string GetKindName()
	{
		return "Pattern";
	}

	public override bool Process(ExecutionContext context)
	{
		ByteReaderBase.Current = new SegmentedText2();
		return true;
	}
}
