/// <summary>
/// Declares a SizedBlock with fixed constructor constants, rendered by a BiffWriter.
/// </summary>
internal sealed class SpecRecord : SizedBlock
{
	internal SpecRecord()
		: base(821, 12, 32, 32, 32)
	{
	}

	internal override BitPackerBase CreateRenderer()
	{
		return new BiffWriter(this);
	}
}
