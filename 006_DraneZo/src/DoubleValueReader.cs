/// <summary>
/// Flush reads one number from the stream, picking fixed-point or floating-point and 32 or 64 bits
/// from the context's format. Any other format leaves the previous value, which GetValue returns.
/// </summary>
internal sealed class DoubleValueReader : StreamReaderBase
{
	private double m_value;

	public override void Flush()
	{
		if (InnerState.Fixed32 == GetContext().GetFormat())
		{
			m_value = ReaderStream.ReadFixed(GetStream(), 32);
			return;
		}
		if (InnerState.Fixed64 == GetContext().GetFormat())
		{
			m_value = ReaderStream.ReadFixed(GetStream(), 64);
			return;
		}
		if (GetContext().GetFormat() == InnerState.Float32)
		{
			m_value = ReaderStream.ReadFloat(GetStream(), 32);
			return;
		}
		if (InnerState.Float64 == GetContext().GetFormat())
		{
			m_value = ReaderStream.ReadFloat(GetStream(), 64);
		}
	}

	public double GetValue()
	{
		return m_value;
	}
}
