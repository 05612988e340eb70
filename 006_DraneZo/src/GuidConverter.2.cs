/*
 * Derives a Guid from a ByteHasher hash of a byte range; the Guid constructor throws
 * ArgumentException unless the hash is exactly 16 bytes.
 */
using System;
#pragma warning disable CS1574,CS1584
internal static class GuidConverter
{
	public static global::System.Guid FromBytes(byte[] A_0)
	{
		return GuidConverter.FromBytes(A_0, 0, A_0.Length);
	}

	public static global::System.Guid FromBytes(byte[] A_0, int A_1, int A_2)
	{
		return new global::System.Guid(new ByteHasher().ComputeHash(A_0, A_1, A_2));
	}

	public static int HashBytes(byte[] A_0)
	{
		return GuidConverter.FromBytes(A_0).GetHashCode();
	}
}
