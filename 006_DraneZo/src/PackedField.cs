using System;

/// <summary>
/// Stores two values packed into a single code.
/// </summary>
internal sealed class PackedField : PackedBase
{
	/// <summary>
	/// The low value.
	/// </summary>
	private short low;

	/// <summary>
	/// The high value.
	/// </summary>
	private short high;

	/// <summary>
	/// Gets the low value.
	/// </summary>
	public short GetLow()
	{
		return this.low;
	}

	/// <summary>
	/// Sets the low value.
	/// </summary>
	public void SetLow( short value )
	{
		this.low = value;
	}

	/// <summary>
	/// Gets the high value.
	/// </summary>
	public short GetHigh()
	{
		return this.high;
	}

	/// <summary>
	/// Sets the high value.
	/// </summary>
	public void SetHigh( short value )
	{
		this.high = value;
	}

	protected override int ToInt()
	{
		// Packs high above the low seven bits and shifts left once so bit 0 is always clear; low
		// 5, high 2 gives (0x105) << 1 = 0x20A.
		return (this.high << 7 | this.GetLow()) << 1;
	}

	/// <summary>
	/// Initializes properties stored within the class by the provided code.
	/// </summary>
	/// <param name="code">The packed code.</param>
	protected override void FromInt( int code )
	{
		// A set bit 0 cannot come from ToInt, so it is taken as a corrupt stream.
		if( (code & 0x01) == 1 )
		{
			throw new Exception( "Corrupted bit stream!" );
		}

		// Bits 1 to 7 give low and bits 8 up give high, undoing ToInt.
		this.SetLow( (short)((code >> 1) & 0x7F) );
		this.high = (short)(code >> 8);
	}

	/// <summary>
	/// Check does exists options.
	/// </summary>
	/// <returns>The result of the check.</returns>
	public bool PeekIsSingle( System.IO.BinaryReader reader )
	{
		// Reads one byte and steps back, so the stream position is unchanged; true when bit 0 of
		// that byte is clear.
		bool result = true;

		if( (reader.ReadByte() & 0x01) == 1 )
		{
			result = false;
		}

		reader.BaseStream.Position -= 1;

		return result;
	}

	public override bool Equals( object obj )
	{
		// Two fields are equal when their packed codes match.
		return
			obj is PackedField other && other.ToInt().Equals(
			ToInt()
		);
	}
}
