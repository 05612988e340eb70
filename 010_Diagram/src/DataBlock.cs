/*
 * A byte range within a buffer, stamped with the UTC time when it is created.
 */
using System;

internal sealed class DataBlock
{
	public byte[] Data;

	public int Offset;

	public int Length;

	public DateTime CreatedAt = DateTime.UtcNow.AddTicks(1L);
}
