/*
 * Holds a parsed record made of a little-endian count, that many pairs of data block and header,
 * and one trailing block. Read picks a path by input type. Byte arrays are wrapped in a
 * MemoryStream, and streams in a BinaryReader that leaves them open. Every path ends in the
 * BinaryReader overload. The stored count must equal totalOidsCount minus one. Equality, hashing
 * and Payload all cover the count, the entries and the trailer, in that order.
 */
using System;
using System.IO;

internal sealed class PackageManifest : IPayloadHolder
{
	private readonly int count;

	private readonly KeyPair[] entries;

	private readonly EncodedDataBlock trailer;

	public PackageManifest(int iTabCount, KeyPair[] entries, EncodedDataBlock all)
	{
		count = iTabCount;
		this.entries = entries;
		trailer = all;
	}

	public static PackageManifest Read(object o, int totalOidsCount)
	{
		if (o is PackageManifest)
		{
			return (PackageManifest)o;
		}
		if (o is BinaryReader)
		{
			return ReadFrom(totalOidsCount, (BinaryReader)o);
		}
		if (o is Stream)
		{
			return ReadFrom(totalOidsCount, (Stream)o);
		}
		if (o is byte[])
		{
			return ReadFrom(totalOidsCount, (byte[])o);
		}
		// Null and any other type fall through to this exception.
		throw new ArgumentException($"No tokens could be parsed from {o}");
	}

	internal static PackageManifest ReadFrom(int totalOidsCount, BinaryReader reader)
	{
		int num = BinaryReaderExtensions.ReadInt32LittleEndian(reader);
		// For example, totalOidsCount 5 requires a stored count of 4.
		if (num != totalOidsCount - 1)
		{
			throw new Exception("TabCount in WbBin does not match with totalOidsCount");
		}
		KeyPair[] array = new KeyPair[num];
		for (int i = 0; i < num; i++)
		{
			EncodedDataBlock block = EncodedDataBlock.Read(reader);
			EncryptionHeader2 header = EncryptionHeader2.ReadFrom(reader);
			array[i] = new KeyPair(block, header);
		}
		EncodedDataBlock last = EncodedDataBlock.Read(reader);
		return new PackageManifest(num, array, last);
	}

	internal static PackageManifest ReadFrom(int totalOidsCount, Stream istm)
	{
		// leaveOpen keeps the caller's stream usable after the reader is disposed.
		BinaryReader binaryReader = new BinaryReader(istm, TextCodec2.GetDefaultEncoding(), leaveOpen: true);
		try
		{
			return ReadFrom(totalOidsCount, binaryReader);
		}
		finally
		{
			((IDisposable)binaryReader).Dispose();
		}
	}

	internal static PackageManifest ReadFrom(int totalOidsCount, byte[] data)
	{
		return ReadFrom(totalOidsCount, data, 0, data.Length);
	}

	internal static PackageManifest ReadFrom(int totalOidsCount, byte[] data, int off, int length)
	{
		MemoryStream memoryStream = new MemoryStream(data, off, length, writable: false);
		try
		{
			PackageManifest result = ReadFrom(totalOidsCount, memoryStream);
			// Only the byte-array form rejects trailing bytes; the stream form stops after the
			// trailer.
			if (memoryStream.Position != memoryStream.Length)
			{
				throw new InvalidDataException("Corrupt data");
			}
			return result;
		}
		finally
		{
			((IDisposable)memoryStream).Dispose();
		}
	}

	public int Count()
	{
		return count;
	}

	public int Size()
	{
		return count;
	}

	public KeyPair[] GetEntries()
	{
		// Returns a shallow copy, or null when there are no entries, so callers cannot swap this
		// instance's elements.
		return (KeyPair[])entries?.Clone();
	}

	internal KeyPair[] GetEntriesInternal()
	{
		// Returns the live array, so any changes made through it are visible in this instance.
		return entries;
	}

	public EncodedDataBlock GetTrailer()
	{
		return trailer;
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		if (obj is PackageManifest && count == ((PackageManifest)obj).count && ArrayCopier.AreEqual(entries, ((PackageManifest)obj).entries))
		{
			return object.Equals(trailer, ((PackageManifest)obj).trailer);
		}
		return false;
	}

	public override int GetHashCode()
	{
		int num = count;
		// Hash = 31 * (31 * count + entriesHash) + trailerHash.
		int num2 = 31 * num;
		object[] array = entries;
		num = num2 + ArrayCopier.GetArrayHashCode(array);
		num = 31 * num + LazyHelpers.HashOrZero(trailer);
		return num;
	}

	public byte[] Payload()
	{
		HashBuilder instance = HashBuilder.Create();
		instance.Add(count);
		// A null entries array contributes nothing beyond the count and the trailer.
		if (entries != null)
		{
			KeyPair[] array = entries;
			foreach (KeyPair pair in array)
			{
				instance.Add((IPayloadHolder)pair);
			}
		}
		instance.Add((IPayloadHolder)trailer);
		return instance.ToArray();
	}
}
