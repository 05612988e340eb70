/*
 * Base for records that, after base initialization, read four 4-byte coordinates and a one-byte
 * flags field, then skip the rest of the record. Initialize stores the State that the subclass
 * supplies through CreateState, and the getters expose the parsed values.
 */
using System;

internal abstract class BoundedRecord : RecordReaderBase
{
	protected int Left;

	protected int Top;

	protected int Right;

	protected int Bottom;

	/// <summary> 
	/// Flags.
	/// </summary>
	protected byte Flags;

	protected BlendMode4 Kind;

	protected BitGrid State;

	protected abstract BitGrid CreateState();

	/// <summary>
	/// Reads the data.
	/// </summary>
	protected override void Initialize()
	{
		base.Initialize();

		this.State = this.CreateState();
	}

	protected override void OnInitialized()
	{
		base.OnInitialized();

		this.Left = Reader.ReadNumber( 4 );
		this.Top = Reader.ReadNumber( 4 );

		this.Right = Reader.ReadNumber( 4 );
		this.Bottom = Reader.ReadNumber( 4 );

		this.Flags = (byte)Reader.ReadNumber( 1 );  // Flags
		// Worked example: flags 0x1D masked with 0x07 gives kind 5, and the higher bits are
		// dropped.
		this.Kind = (BlendMode4)(this.Flags & 0x07);    // Bits 0 - 2
		Reader.Skip();
	}

	internal int GetLeft()
	{
		return this.Left;
	}

	internal int GetTop()
	{
		return this.Top;
	}

	internal int GetRight()
	{
		return this.Right;
	}

	internal int GetBottom()
	{
		return this.Bottom;
	}

	internal BitGrid GetState()
	{
		return this.State;
	}

	internal BlendMode4 GetKind3()
	{
		return this.Kind;
	}
}
