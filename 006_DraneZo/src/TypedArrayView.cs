/*
 * Describes a fixed window of an ArrayBuffer as a count of elements that all share one byte size.
 * The constructor checks that the window is aligned and fits inside the buffer. Buffer, offset,
 * byte length and element count are exposed as read-only tagged properties.
 */
using System;
using System.Runtime.InteropServices;

/// <summary>
/// A view of a typed array over a buffer.
/// </summary>
[ComVisible(true)]
[Scriptable]
[Tag("TypedArray")]
[Scope(ElementKind.Type)]
internal abstract class TypedArrayView : ObservableModel
{
	private readonly ArrayBuffer buffer;
	private readonly int length;
	private readonly int byteOffset;
	private readonly byte elementSize;

	internal struct ElementSize
	{
		public readonly byte Value;

		public ElementSize(byte value)
		{
			this.Value = value;
		}
	}

	internal TypedArrayView(ArrayBuffer buffer, int byteOffset, int length, TypedArrayView.ElementSize size)
	{
		this.elementSize = size.Value;
		// The offset must be a multiple of the element size: with size 4, offset 8 passes and
		// offset 6 fails.
		if (byteOffset % elementSize != 0)
		{
			ThrowHelper.ThrowValidationError(string.Format(StringDecoder2.GetString(1580254210), elementSize), new Object[] { });
		}
		// The window must end inside the buffer: offset 8 with 3 four-byte elements needs at least
		// 20 bytes.
		if (byteOffset + length * elementSize > buffer.ByteLength)
		{
			ThrowHelper.ThrowValidationError(string.Format(StringDecoder2.GetString(1580254259), length), new Object[] { });
		}
		this.buffer = buffer;
		this.byteOffset = byteOffset;
		this.length = length;
	}

	[Tag("buffer")]
	public ArrayBuffer Buffer
	{
		get
		{
			return this.buffer;
		}
	}

	[Tag("byteLength")]
	public int ByteLength
	{
		get
		{
			// Computed on each read rather than stored, so it always equals length times element
			// size, for example 3 × 4 = 12.
			return length * elementSize;
		}
	}

	[Tag("byteOffset")]
	public int ByteOffset
	{
		get
		{
			return this.byteOffset;
		}
	}

	[Tag("length")]
	public int Length
	{
		get
		{
			return this.length;
		}
	}
}
