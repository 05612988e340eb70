/*
 * Holds a fixed 32-byte record and reads or writes fields at fixed offsets through ByteConverter2:
 * a 32-bit field at 0, a 64-bit field at 8, and 32-bit fields at 16, 20, 24 and 28.
 */
using System;

internal sealed class FixedRecordBuffer
{
	internal readonly byte[] buffer = new byte[32];

	internal FixedRecordBuffer()
	{
	}

	/// <summary>
	/// Copies all 32 bytes of other into this instance's own array, so later writes to either
	/// buffer do not reach the other.
	/// </summary>
	internal FixedRecordBuffer(FixedRecordBuffer other)
	{
		Array.Copy(other.buffer, 0, buffer, 0, other.buffer.Length);
	}

	internal void SetUIntAt0(uint value)
	{
		ByteConverter2.bujl(value, buffer, 0);
	}

	internal uint GetUIntAt0()
	{
		return ByteConverter2.bujm(buffer, 0);
	}

	internal void SetULongAt8(ulong value)
	{
		ByteConverter2.bujj(value, buffer, 8);
	}

	internal ulong GetULongAt8()
	{
		return ByteConverter2.bujp(buffer, 8);
	}

	internal void SetUIntAt24(uint value)
	{
		ByteConverter2.bujl(value, buffer, 24);
	}

	internal void SetUIntAt28(uint value)
	{
		ByteConverter2.bujl(value, buffer, 28);
	}

	internal uint GetUIntAt28()
	{
		return ByteConverter2.bujm(buffer, 28);
	}

	/// <summary>
	/// After writing offset 16, this calls ArrayCopier.acro with offset 20, the buffer end and 0,
	/// which SetUIntAt16 does not do.
	/// </summary>
	internal void SetUIntAt16AndClear(uint value)
	{
		ByteConverter2.bujl(value, buffer, 16);
		ArrayCopier.acro(buffer, 20, buffer.Length, 0);
	}

	internal void SetUIntAt16(uint value)
	{
		ByteConverter2.bujl(value, buffer, 16);
	}

	internal void SetUIntAt20(uint value)
	{
		ByteConverter2.bujl(value, buffer, 20);
	}

	internal uint GetUIntAt20()
	{
		return ByteConverter2.bujm(buffer, 20);
	}

	internal void WriteUIntAt28(uint value)
	{
		ByteConverter2.bujl(value, buffer, 28);
	}

	public void WriteUIntAt24(uint value)
	{
		ByteConverter2.bujl(value, buffer, 24);
	}
}
