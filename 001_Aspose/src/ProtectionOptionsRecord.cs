/// <summary>
/// Writes tag 4189 with a 2-byte body; byte 0 gets bit 1 from the first flag, bit 2 from the third
/// and bit 4 from the second.
/// </summary>
internal sealed class ProtectionOptionsRecord : TaggedBlock
{
	internal ProtectionOptionsRecord(bool c, bool e, bool g)
	{
		base.SetTag(4189);
		base.SetSize(2);
		this.Data = new byte[2];
		if (c)
		{
			byte[] obj = this.Data;
			byte[] array = obj;
			int num = 0;
			array[num] |= 1;
		}
		if (g)
		{
			byte[] obj = this.Data;
			byte[] array = obj;
			int num = 0;
			array[num] |= 2;
		}
		if (e)
		{
			byte[] obj = this.Data;
			byte[] array = obj;
			int num = 0;
			array[num] |= 4;
		}
	}
}
