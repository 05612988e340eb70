/// <summary>
/// Keeps written bytes in a 65536-byte window. When a write would overrun it, the older 32768 bytes
/// are fed to the optional checksum and dropped, and the rest moves to the front. GetChecksum folds
/// in whatever is still in the window. The DynamicMemberBase overrides expose the three fields and
/// six methods by numeric id, so the same state can be read, set or invoked indirectly.
/// </summary>
internal sealed class OutputBuffer : DynamicMemberBase
{
	public ByteBuffer Window;

	/// <summary>
	/// Index of the next free byte, from 0 to 65536; the bytes before it are output that has not
	/// been hashed yet.
	/// </summary>
	public int Position;

	/// <summary>
	/// Null unless the constructor asked for a checksum, and every hashing step skips it then.
	/// </summary>
	public Adler32Checksum4 Checksum;

	public OutputBuffer(bool withChecksum)
	{
		Initialize(this, withChecksum);
	}

	protected static void Initialize(OutputBuffer buffer, bool withChecksum)
	{
		buffer.Window = ByteBuffer.Allocate(65536);
		buffer.Position = 0;

		if (withChecksum)
		{
			buffer.Checksum = new Adler32Checksum4();
		}
	}

	/// <summary>
	/// Expects Position to be at least 32768. With Position 65000, the first 32768 bytes are
	/// hashed, Position becomes 32232, and bytes 32768–64999 move to 0–32231.
	/// </summary>
	public void SlideWindow()
	{
		if (Checksum != null)
		{
			Checksum.Update(Window, 0, 32768);
		}

		ByteBuffer next = ByteBuffer.Allocate(65536);

		Position -= 32768;

		next.CopyFrom(0, Window, 32768, Position);

		Window = next;
	}

	public void WriteBytes(ByteBuffer source, int offset, int count)
	{
		// Slides at most once: Position 65000 plus 1000 bytes slides to 32232, then writes at
		// 32232–33231.
		if (Position + count > 65536)
		{
			SlideWindow();
		}

		Window.CopyFrom(Position, source, offset, count);
		Position = Position + count;
	}

	public void WriteByte(int value)
	{
		if (Position == 65536)
		{
			SlideWindow();
		}

		// The cast keeps the low 8 bits, so 300 is stored as 44.
		Window.Data[Position] = (byte)value;
		Position = Position + 1;
	}

	public int PeekByte()
	{
		return Window.Data[Position - 1];
	}

	public int GetPosition()
	{
		return Position;
	}

	public Adler32Checksum4 GetChecksum()
	{
		// Hashes the current window up to Position and returns null when no checksum exists.
		if (Checksum != null)
		{
			Checksum.Update(Window, 0, Position);
		}

		return Checksum;
	}

	public override double GetDoubleWithFlag(string name, int id, double value, bool flag)
	{
		if (id == 5594516)
		{
			// The double is truncated, so 12.9 sets Position to 12.
			Position = (int)value;
			return value;
		}

		return base.GetDoubleWithFlag(name, id, value, flag);
	}

	public override object SetMember(string name, int id, object value, bool flag)
	{
		// Ids match the fields read in GetFlags; a value of the wrong type throws
		// InvalidCastException.
		switch (id)
		{
		case 4948692:
			Checksum = (Adler32Checksum4)value;
			return value;
		case 5594516:
			Position = StringOps.ToInt32(value);
			return value;
		case 1351924992:
			Window = (ByteBuffer)value;
			return value;
		default:
			return base.SetMember(name, id, value, flag);
		}
	}

	public override object GetFlags(string name, int id, bool first, bool second, bool third)
	{
		switch (id)
		{
		case 4948692:
			return Checksum;
		case 5594516:
			return Position;
		case 1351924992:
			return Window;
		case 755154371:
			return new TargetMethodBinding(this, "MemoryStream", 755154371);
		case 922037898:
			return new TargetMethodBinding(this, "byte[][,]", 922037898);
		case 2005096905:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579331674), 2005096905);
		case 2063350530:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579332190), 2063350530);
		case 2103468489:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579332260), 2103468489);
		case 2127021361:
			return new TargetMethodBinding(this, StringDecoder2.GetString(1580409599), 2127021361);
		}

		return base.GetFlags(name, id, first, second, third);
	}

	public override double GetNumberWithFlags(string name, int id, bool first, bool second)
	{
		if (id == 5594516)
		{
			return Position;
		}

		return base.GetNumberWithFlags(name, id, first, second);
	}

	public override object Invoke(string name, int id, object[] args)
	{
		// Methods that return nothing break out and return null.
		switch (id)
		{
		case 2063350530:
			return PeekByte();
		case 2103468489:
			WriteByte(StringOps.ToInt32(args[0]));
			break;
		case 2127021361:
			SlideWindow();
			break;
		case 755154371:
			return GetChecksum();
		case 2005096905:
			return GetPosition();
		case 922037898:
			WriteBytes((ByteBuffer)args[0], StringOps.ToInt32(args[1]), StringOps.ToInt32(args[2]));
			break;
		default:
			return base.Invoke(name, id, args);
		}

		return null;
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1579384030));
		names.Add(StringDecoder2.GetString(1580672397));
		names.Add(StringDecoder2.GetString(1580726585));
		base.SetHandler(names);
	}
}
