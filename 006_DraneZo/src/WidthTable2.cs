/// <summary>
/// Represents a table of width values stored in a binary record.
/// </summary>
internal sealed partial class WidthTable2 : ElementBase6
{
	/// <summary>
	/// The first field is four bytes wide: offset 0 is read as a 32-bit integer, so the next field
	/// starts at offset 4.
	/// </summary>
	public int ReadAt0()
	{
		return this.Data.ReadInt32At(0);
	}

	/// <summary>
	/// From here on each field is read as a 16-bit integer and returned as int, with offsets
	/// stepping by two bytes.
	/// </summary>
	public int ReadAt4()
	{
		return this.Data.ReadInt16At(4);
	}

	public int ReadAt6()
	{
		return this.Data.ReadInt16At(6);
	}

	public int ReadAt8()
	{
		return this.Data.ReadInt16At(8);
	}

	public int ReadAt10()
	{
		return this.Data.ReadInt16At(10);
	}

	public int ReadAt12()
	{
		return this.Data.ReadInt16At(12);
	}

	public int ReadAt14()
	{
		return this.Data.ReadInt16At(14);
	}

	public int ReadAt16()
	{
		return this.Data.ReadInt16At(16);
	}

	public int ReadAt18()
	{
		return this.Data.ReadInt16At(18);
	}

	/// <summary>
	/// Offset 20 ends the first run of 16-bit fields; the next accessor jumps to offset 24.
	/// </summary>
	public int ReadAt20()
	{
		return this.Data.ReadInt16At(20);
	}

	/// <summary>
	/// Fields resume at offset 24 and continue in two-byte steps up to 30, the last field read.
	/// </summary>
	public int ReadAt24()
	{
		return this.Data.ReadInt16At(24);
	}

	public int ReadAt26()
	{
		return this.Data.ReadInt16At(26);
	}

	public int ReadAt28()
	{
		return this.Data.ReadInt16At(28);
	}

	public int ReadAt30()
	{
		return this.Data.ReadInt16At(30);
	}

	/// <summary>
	/// Provides read and write access to the width table in a byte buffer.
	/// </summary>
	internal sealed partial class WidthTableBinding : AccessorBase
	{
		/// <summary>
		/// Static factory that only forwards the device and buffer to the constructor.
		/// </summary>
		public static WidthTableBinding Create(Device2 device, ByteBuffer buffer)
		{
			return new WidthTableBinding(device, buffer);
		}

		/// <summary>
		/// Builds the read-only WidthTable2 view over the cursor with this binding's device, so its
		/// ReadAt accessors read the same offsets as the getters below.
		/// </summary>
		protected override ElementResult CreateRoot(ElementCursor cursor)
		{
			return new WidthTable2(GetDevice(), cursor);
		}

		/// <summary>
		/// Each getter reads through GetData and its setter writes through GetBuffer at the same
		/// byte offset, matching the offsets of WidthTable2's ReadAt methods.
		/// </summary>
		public int GetWidth0()
		{
			return GetData().ReadInt32At(0);
		}

		public void SetWidth0(int value)
		{
			GetBuffer().WriteAt(0, value);
		}

		/// <summary>
		/// Like ReadAt4, this reads a 16-bit field at offset 4; the pairs for offsets 6 through 20
		/// and 24 through 30 follow the same pattern.
		/// </summary>
		public int GetWidth4()
		{
			return GetData().ReadInt16At(4);
		}

		public void SetWidth4(int value)
		{
			GetBuffer().WriteAt(4, value);
		}

		public int GetWidth6()
		{
			return GetData().ReadInt16At(6);
		}

		public void SetWidth6(int value)
		{
			GetBuffer().WriteAt(6, value);
		}

		public int GetWidth8()
		{
			return GetData().ReadInt16At(8);
		}

		public void SetWidth8(int value)
		{
			GetBuffer().WriteAt(8, value);
		}

		public int GetWidth10()
		{
			return GetData().ReadInt16At(10);
		}

		public void SetWidth10(int value)
		{
			GetBuffer().WriteAt(10, value);
		}

		public int GetWidth12()
		{
			return GetData().ReadInt16At(12);
		}

		public void SetWidth12(int value)
		{
			GetBuffer().WriteAt(12, value);
		}

		public int GetWidth14()
		{
			return GetData().ReadInt16At(14);
		}

		public void SetWidth14(int value)
		{
			GetBuffer().WriteAt(14, value);
		}

		public int GetWidth16()
		{
			return GetData().ReadInt16At(16);
		}

		public void SetWidth16(int value)
		{
			GetBuffer().WriteAt(16, value);
		}

		public int GetWidth18()
		{
			return GetData().ReadInt16At(18);
		}

		public void SetWidth18(int value)
		{
			GetBuffer().WriteAt(18, value);
		}

		public int GetWidth20()
		{
			return GetData().ReadInt16At(20);
		}

		public void SetWidth20(int value)
		{
			GetBuffer().WriteAt(20, value);
		}

		public int GetWidth24()
		{
			return GetData().ReadInt16At(24);
		}

		public void SetWidth24(int value)
		{
			GetBuffer().WriteAt(24, value);
		}

		public int GetWidth26()
		{
			return GetData().ReadInt16At(26);
		}

		public void SetWidth26(int value)
		{
			GetBuffer().WriteAt(26, value);
		}

		public int GetWidth28()
		{
			return GetData().ReadInt16At(28);
		}

		public void SetWidth28(int value)
		{
			GetBuffer().WriteAt(28, value);
		}

		/// <summary>
		/// Last accessor pair, at offset 30.
		/// </summary>
		public int GetWidth30()
		{
			return GetData().ReadInt16At(30);
		}

		public void SetWidth30(int value)
		{
			GetBuffer().WriteAt(30, value);
		}
	}
}
