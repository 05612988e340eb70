/// <summary>
/// Holds a mutable record of three flags, two byte buffers, a position and a capacity, read and
/// written through plain getters and setters that do no checks. The constructor gives both buffers
/// four zero bytes, so they are non-null until a setter is passed null.
/// </summary>
internal sealed class CipherState
{
	private bool isEnabled;

	private bool isVisible;

	private bool isLocked;

	private byte[] firstBuffer;

	private byte[] secondBuffer;

	private int position;

	private int capacity;

	public CipherState()
	{
		byte[] array = new byte[4];
		SetFirstBuffer(array);
		byte[] array2 = new byte[4];
		SetSecondBuffer(array2);
	}

	public bool GetIsEnabled()
	{
		return isEnabled;
	}

	public void SetIsEnabled(bool value)
	{
		isEnabled = value;
	}

	public bool GetIsVisible()
	{
		return isVisible;
	}

	public void SetIsVisible(bool value)
	{
		isVisible = value;
	}

	public bool GetIsLocked()
	{
		return isLocked;
	}

	public void SetIsLocked(bool value)
	{
		isLocked = value;
	}

	public byte[] GetFirstBuffer()
	{
		return firstBuffer;
	}

	/// <summary>
	/// Stores the caller's array reference itself, so later writes through either reference are
	/// seen by both.
	/// </summary>
	public void SetFirstBuffer(byte[] value)
	{
		firstBuffer = value;
	}

	public byte[] GetSecondBuffer()
	{
		return secondBuffer;
	}

	public void SetSecondBuffer(byte[] value)
	{
		secondBuffer = value;
	}

	public int GetPosition()
	{
		return position;
	}

	/// <summary>
	/// Accepts any int, including negative values or ones past capacity or the buffer lengths;
	/// nothing here ties these values together.
	/// </summary>
	public void SetPosition(int value)
	{
		position = value;
	}

	public int GetCapacity()
	{
		return capacity;
	}

	public void SetCapacity(int value)
	{
		capacity = value;
	}
}
