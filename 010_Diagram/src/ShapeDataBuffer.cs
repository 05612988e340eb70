/*
 * Plain data holder with public counters, int key and value arrays and a byte buffer; the
 * constructor sets only the inherited field abdu.
 */
using System;

internal sealed class ShapeDataBuffer : ControlData
{
	internal int Count;

	internal int Capacity;

	internal int[] Keys;

	internal int[] Values;

	internal int Depth;

	internal byte Mode;

	internal int Start;

	internal int End;

	internal int Length;

	internal byte[] Buffer;

	internal byte Flag;

	internal ShapeDataBuffer()
	{
		abdu = -2147483630;
	}
}
