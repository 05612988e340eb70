/// <summary>
/// Mutable per-device record made of plain getters and setters. Two pairs of methods move parts of
/// it to and from single bytes: five boolean flags in one byte, and two-bit channel, mode and kind
/// values in another. ResolveRatio returns the stored ratio only when it falls inside the allowed
/// range, and otherwise substitutes 80.
/// </summary>
internal sealed class DeviceState
{
	private bool ready;

	private bool visible;

	private bool active;

	private bool locked;

	private bool dirty;

	private bool selected;

	private int width;

	private int index;

	private WebpChunkType source;

	private DeviceChannel channel;

	private DeviceMode mode;

	private DeviceKind kind;

	private long timestamp;

	private int offset;

	private int length;

	private int count;

	private int limit;

	private short code;

	private int level;

	private int priority;

	private int retries;

	private int delay;

	private byte[] payload;

	private float ratio;

	internal bool IsReady()
	{
		return ready;
	}

	internal void SetReady(bool value)
	{
		ready = value;
	}

	internal bool IsVisible()
	{
		return visible;
	}

	internal void SetVisible(bool value)
	{
		visible = value;
	}

	internal bool IsActive()
	{
		return active;
	}

	internal void SetActive(bool value)
	{
		active = value;
	}

	internal bool IsLocked()
	{
		return locked;
	}

	internal void SetLocked(bool value)
	{
		locked = value;
	}

	internal bool IsDirty()
	{
		return dirty;
	}

	internal void SetDirty(bool value)
	{
		dirty = value;
	}

	internal bool IsSelected()
	{
		return selected;
	}

	internal void SetSelected(bool value)
	{
		selected = value;
	}

	internal int GetWidth()
	{
		return width;
	}

	internal void SetWidth(int value)
	{
		width = value;
	}

	internal int GetIndex()
	{
		return index;
	}

	internal void SetIndex(int value)
	{
		index = value;
	}

	internal WebpChunkType GetSource()
	{
		return source;
	}

	internal void SetSource(WebpChunkType value)
	{
		source = value;
	}

	internal DeviceChannel GetChannel()
	{
		return channel;
	}

	internal void SetChannel(DeviceChannel value)
	{
		channel = value;
	}

	internal DeviceMode GetMode()
	{
		return mode;
	}

	internal void SetMode(DeviceMode value)
	{
		mode = value;
	}

	internal DeviceKind GetKind()
	{
		return kind;
	}

	internal void SetKind(DeviceKind value)
	{
		kind = value;
	}

	internal long GetTimestamp()
	{
		return timestamp;
	}

	internal void SetTimestamp(long value)
	{
		timestamp = value;
	}

	internal int GetOffset()
	{
		return offset;
	}

	internal void SetOffset(int value)
	{
		offset = value;
	}

	internal int GetLength()
	{
		return length;
	}

	internal void SetLength(int value)
	{
		length = value;
	}

	internal int GetCount()
	{
		return count;
	}

	internal void SetCount(int value)
	{
		count = value;
	}

	internal int GetLimit()
	{
		return limit;
	}

	internal void SetLimit(int value)
	{
		limit = value;
	}

	internal short GetCode()
	{
		return code;
	}

	internal void SetCode(short value)
	{
		code = value;
	}

	internal int GetLevel()
	{
		return level;
	}

	internal void SetLevel(int value)
	{
		level = value;
	}

	internal int GetPriority()
	{
		return priority;
	}

	internal void SetPriority(int value)
	{
		priority = value;
	}

	internal int GetRetries()
	{
		return retries;
	}

	internal void SetRetries(int value)
	{
		retries = value;
	}

	internal int GetDelay()
	{
		return delay;
	}

	internal void SetDelay(int value)
	{
		delay = value;
	}

	internal byte[] GetPayload()
	{
		return payload;
	}

	internal void SetPayload(byte[] value)
	{
		payload = value;
	}

	internal byte PackFlags()
	{
		// Slots 0, 6 and 7 stay false. The bit order of the resulting byte depends on
		// ByteConversions.BoolsToBytes.
		bool[] array = new bool[8];
		array[1] = IsSelected();
		array[2] = IsDirty();
		array[3] = IsLocked();
		array[4] = IsActive();
		array[5] = IsVisible();
		return ByteConversions.BoolsToBytes(array)[0];
	}

	internal void UnpackFlags(byte value)
	{
		// BitArray built from a byte puts the least significant bit at index 0, so index 5 is the
		// bit with value 32.
		System.Collections.BitArray bitArray = new System.Collections.BitArray(new byte[1] { value });
		// Only four flags are read back. The active flag keeps whatever value it already had.
		SetVisible(bitArray[5]);
		SetLocked(bitArray[3]);
		SetDirty(bitArray[2]);
		SetSelected(bitArray[1]);
	}

	internal byte PackModeAndKind()
	{
		bool[] array = new bool[8];
		// A BitArray over an int exposes that int's bits from lowest upward, and only indexes 0
		// and 1 are copied. Enum values above 3 therefore lose their higher bits.
		System.Collections.BitArray bitArray = new System.Collections.BitArray(new int[1] { (int)GetChannel() });
		array[5] = bitArray[0];
		array[4] = bitArray[1];
		// Example: mode 2 gives bitArray[0] false and bitArray[1] true, so array[3] is false and
		// array[2] is true.
		bitArray = new System.Collections.BitArray(new int[1] { (int)GetMode() });
		array[3] = bitArray[0];
		array[2] = bitArray[1];
		bitArray = new System.Collections.BitArray(new int[1] { (int)GetKind() });
		array[1] = bitArray[0];
		array[0] = bitArray[1];
		return ByteConversions.BoolsToBytes(array)[0];
	}

	/// <summary>
	/// Reads mode from bits 2–3 and kind from bits 0–1, and leaves the channel unchanged. Example:
	/// 0x0E (binary 1110) gives mode (14 &gt;&gt; 2) &amp; 3 = 3 and kind 14 &amp; 3 = 2.
	/// </summary>
	internal void UnpackModeAndKind(byte value)
	{
		SetMode((DeviceMode)((value >> 2) & 3));
		SetKind((DeviceKind)(value & 3));
	}

	internal float GetRatio()
	{
		return ratio;
	}

	internal void SetRatio(float value)
	{
		ratio = value;
	}

	public float ResolveRatio(bool fullRange)
	{
		// Accepts a ratio in (0, 100] when fullRange is set, and in (0, 80] otherwise. Zero,
		// negatives, values above the limit and NaN all fail the negated comparisons and yield 80.
		// Example: a ratio of 90 returns 90 with fullRange set and 80 without it.
		if (fullRange)
		{
			if (!(GetRatio() > 0f) || !(GetRatio() <= 100f))
			{
				return 80f;
			}
			return GetRatio();
		}
		if (!(GetRatio() > 0f) || !(GetRatio() <= 80f))
		{
			return 80f;
		}
		return GetRatio();
	}
}
