internal sealed class StreamSignatureChecker
{
	private PacketBuffer buffer;

	internal StreamSignatureChecker(PacketBuffer session)
	{
		buffer = session;
	}

	/// <summary>
	/// The result array length equals the input length, and slot 0, if present, is set before any copying. A
	/// non-empty input overwrites slot 0 with the first byte.
	/// </summary>
	internal int[] ReadHeader(uint aesKeySizeBytes, uint initialVectorSizeBytes)
	{
		int[] array = new int[buffer.GetInputBuffer().Length];
		if (array.Length > 0)
		{
			array[0] = (int)(aesKeySizeBytes + initialVectorSizeBytes);
		}
		if (buffer.GetInputBuffer().Length > 0 && buffer.GetInputBuffer().CanRead)
		{
			// Only the first half plus one byte is compared and copied.
			int num = (int)buffer.GetInputBuffer().Length / 2 + 1;
			byte[] array2 = buffer.GetInputBuffer().ToArray();
			for (int i = 0; i < num; i++)
			{
				if (array2[i] != (byte)buffer.GetSecondaryCodec().ctfo()[i])
				{
					RenderState2.SetThreadValue(150);
				}
				array[i] = array2[i];
			}
			RenderState2.SetSpecialMode(false);
		}
		return array;
	}

	internal PacketBuffer GetStream()
	{
		return buffer;
	}

	internal void SetStream(PacketBuffer value)
	{
		buffer = value;
	}
}
