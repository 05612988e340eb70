/// <summary>
/// Fixed 12-byte block; bytes 0–1 repeat tag 2137 little-endian (89 + 8×256), and byte 4 starts at
/// 1.
/// </summary>
internal sealed class ProtectionRecord3 : TaggedBlock
{
	internal ProtectionRecord3()
	{
		this.SetTag(2137);
		this.SetSize(12);
		this.Data = new byte[(int)this.GetSize()];
		this.Data[0] = 89;
		this.Data[1] = 8;
		this.Data[4] = 1;
	}

	internal void SetAutoRecalc(bool enabled)
	{
		// This only clears the byte; passing true keeps the current value.
		if (!enabled)
		{
			this.Data[4] = 0;
		}
	}
}
