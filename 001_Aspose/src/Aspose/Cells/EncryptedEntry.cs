/*
 * Wraps one named entry of a ZIP archive together with an optional EncryptionKey. ReadDecrypted
 * reads the entry, then decrypts it with the password and decompresses the result. Encrypt runs
 * the reverse order, compressing first and then encrypting. When no key is set, reading returns
 * the raw bytes and Encrypt refuses to run.
 */
using System;

namespace Aspose.Cells;

internal sealed class EncryptedEntry
{
	private string entryName;

	private EncryptionKey encryption;

	private ZipArchive archive;

	internal EncryptedEntry(string entryName, EncryptionKey encryption, ZipArchive archive)
	{
		this.entryName = entryName;
		this.encryption = encryption;
		this.archive = archive;
	}

	internal string GetEntryName()
	{
		return entryName;
	}

	internal EncryptionKey GetEncryption()
	{
		return encryption;
	}

	internal void SetEncryption(EncryptionKey encryption)
	{
		this.encryption = encryption;
	}

	internal byte[] ReadDecrypted(string password, bool strict)
	{
		// The entry is read before the key is checked, so an entry without a key is returned as
		// stored and any password, including null, is ignored.
		byte[] array = PackageEntryHelper.ReadEntryBytesByName(archive, entryName, false);
		if (encryption == null)
		{
			return array;
		}
		if (password == null)
		{
			throw new CellsException(ExceptionType.IncorrectPassword, StringTable.xjd(-301405621));
		}
		byte[] key = encryption.amko(array, password, strict);
		// Any exception from decompression is rethrown as IncorrectPassword and the original
		// exception is dropped.
		try
		{
			return CompressionCodec.Decompress(key);
		}
		catch (Exception)
		{
			throw new CellsException(ExceptionType.IncorrectPassword, StringTable.xjd(-301426903));
		}
	}

	internal byte[] ReadRaw()
	{
		return PackageEntryHelper.ReadEntryBytesByName(archive, entryName, false);
	}

	internal byte[] Encrypt(string password)
	{
		if (password == null)
		{
			throw new CellsException(ExceptionType.IncorrectPassword, StringTable.xjd(-301303648));
		}
		if (encryption == null)
		{
			throw new CellsException(ExceptionType.InvalidOperator, StringTable.xjd(-301303555));
		}
		byte[] data = PackageEntryHelper.ReadEntryBytesByName(archive, entryName, false);
		// An empty entry with this one name is replaced by the fixed two bytes {3, 0} instead of
		// being compressed. Every other entry, including empty entries with other names, goes
		// through CompressionCodec.Compress.
		byte[] compressed = ((!(entryName == StringTable.xjd(-301303586)) || data.Length != 0) ? CompressionCodec.Compress(data) : new byte[2] { 3, 0 });
		return encryption.amko(compressed, password);
	}
}
