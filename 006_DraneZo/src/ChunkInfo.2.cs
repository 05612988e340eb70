/*
 * Plain mutable holder pairing a 16-bit length with a byte array.
 */
using System;

internal sealed class ChunkInfo {
	public UInt16 Length;
	public Byte[] Data;
}
