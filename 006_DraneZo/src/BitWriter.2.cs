/// <summary>
/// Packs bits into the array high bit first: SetBit marks the bit under the mask, AdvanceBit moves
/// right and, after the eighth bit, stores the byte and moves to the next index; SetPosition writes
/// any partial byte before jumping.
/// </summary>
internal sealed class BitWriter
{
	private int bitMask;

	private int position;

	private int currentByte;

	private byte[] buffer;

	public BitWriter(byte[] a)
	{
		buffer = a;
		ResetByte();
	}

	public void SetBit()
	{
		currentByte += (byte)bitMask;
	}

	public void AdvanceBit()
	{
		if (IsLastBit())
		{
			StoreCurrentByte();
			SetPosition(GetPosition() + 1);
		}
		else
		{
			bitMask >>= 1;
		}
	}

	public void FlushPending()
	{
		// A mask below 128 means the bits advanced past are still unstored; writing past the
		// array's end is skipped.
		if (bitMask != 128 && position < buffer.Length)
		{
			StoreCurrentByte();
		}
	}

	private void ResetByte()
	{
		bitMask = 128;
		currentByte = 0;
	}

	private void StoreCurrentByte()
	{
		this.buffer[GetPosition()] = (byte)currentByte;
	}

	public int GetPosition()
	{
		return position;
	}

	public void SetPosition(int a)
	{
		FlushPending();
		ResetByte();
		position = a;
	}

	private bool IsLastBit()
	{
		return bitMask == 1;
	}
}
