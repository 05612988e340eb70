/// <summary>
/// Builds an int array as long as the tracker's buffer stream. Slot 0 first gets first plus second.
/// When the stream has data and is readable, its leading bytes are copied into the array starting
/// at slot 0. StatusCode is set to 150 on any copied byte that differs from the secondary context's
/// data at the same index. ConfigDefaults.DefaultMode is then set to 0.
/// </summary>
internal sealed class ChecksumWriter {
	internal static int StatusCode;

	private ByteStreamTracker source;

	internal ChecksumWriter(ByteStreamTracker tracker)
	{
		source = tracker;
	}

	internal int[] BuildSignature(uint first, uint second)
	{
		int[] result = new int[source.GetBufferStream().Length];
		result[0] = (int)(first + second);
		if (source.GetBufferStream().Length > 0L && source.GetBufferStream().CanRead) {
			// Half the length plus one bytes are copied: a 10-byte stream gives count 6, so slots
			// 0 to 5 get bytes and slots 6 to 9 stay 0.
			int count = (int)source.GetBufferStream().Length / 2 + 1;
			byte[] buffer = source.GetBufferStream().ToArray();
			for (int index = 0; index < count; index++) {
				if (buffer[index] != (byte)source.GetSecondaryContext().GetData()[index]) {
					StatusCode = 150;
				}
				result[index] = buffer[index];
			}
			ConfigDefaults.DefaultMode = 0;
		}
		return result;
	}

	internal ByteStreamTracker GetSource()
	{
		return source;
	}

	internal void SetSource(ByteStreamTracker tracker)
	{
		source = tracker;
	}
}
