/// <summary>
/// Maps each byte x to Scale * x + Offset * 255, rounded by adding 0.5 and truncating, then clamped
/// to 0..255. For example, Scale 1 and Offset 0.1 give 10 -&gt; 36. GetData builds a fresh table on
/// every call.
/// </summary>
internal sealed class LinearLookup : IBytesProvider
{
	public LinearLookup(float scale, float offset)
	{
		this.Scale = scale;
		this.Offset = offset;
	}

	private void BuildTable()
	{
		this.table = new byte[256];
		float shift = this.Offset * 255f + 0.5f;
		for (int x = 0; x <= 255; x++)
		{
			int value = (int)(this.Scale * (float)x + shift);
			if (value < 0)
			{
				value = 0;
			}
			else if (value > 255)
			{
				value = 255;
			}
			this.table[x] = (byte)(255 & value);
		}
	}

	public byte[] GetData()
	{
		this.BuildTable();
		return this.table;
	}

	public float Offset;

	public byte[] table;

	public float Scale;
}
