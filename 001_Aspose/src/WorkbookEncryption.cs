/*
 * Decrypts a byte stream in fixed-size blocks once a password has been checked against a salt,
 * verifier and hash. VerifyPassword must succeed first, and until then Transform only copies bytes
 * through. Keyed reads are tied to block numbers, so Transform moves the cipher to the cursor's
 * position via Seek when reads are not contiguous. DecryptBlocks hands sfy the new block number at
 * each block boundary.
 */
using Aspose.Cells;
using System;
using System.Text;

internal sealed class WorkbookEncryption
{
	private bool isKeyed;

	private ulong lastPosition;

	private ushort lastOffset;

	private Rc4Cipher cipher;

	private byte[] passwordBytes;

	private byte[] salt;

	private ushort blockSize;

	private BinaryCursor cursor;

	internal byte[] verifierSalt;

	internal byte[] verifierHash;

	internal string password;

	public WorkbookEncryption(string passwordText, byte[] docSalt, byte[] verifier, byte[] hash, ushort blockLength)
		: this(blockLength)
	{
		if (!VerifyPassword(passwordText, docSalt, verifier, hash))
		{
			throw new CellsException(ExceptionType.IncorrectPassword, StringTable.xjd(-301427026));
		}
	}

	public WorkbookEncryption()
		: this(1024)
	{
	}

	public WorkbookEncryption(ushort blockLength)
	{
		lastOffset = 0;
		isKeyed = false;
		// The first keyed Transform at any other position therefore seeks. From this value, a read
		// at 0 lands in a different block, so block 0 is passed to sfy.
		lastPosition = uint.MaxValue;
		cursor = new BinaryCursor();
		salt = new byte[16];
		cipher = new Rc4Cipher();
		blockSize = blockLength;
	}

	internal static WorkbookEncryption CreateDefault()
	{
		byte[] docSalt = new byte[16];
		byte[] verifier = new byte[16];
		byte[] hash = new byte[16];
		return new WorkbookEncryption(StringTable.xjd(-301427051), docSalt, verifier, hash, 1024);
	}

	private void SyncPosition(BinaryCursor source, ushort offset)
	{
		if (!isKeyed)
		{
			return;
		}
		uint position = source.bnip();
		if (lastPosition != position || lastOffset != offset)
		{
			Seek(lastPosition, position, offset);
			lastPosition = position;
			lastOffset = offset;
		}
	}

	internal byte[] Transform(byte[] data, ushort offset, ushort count, uint position)
	{
		// count is unsigned, so only zero fails that test. An offset plus count past the array end
		// also throws.
		if (data == null || count <= 0 || (int)offset + (int)count > data.Length)
		{
			throw new ArgumentException();
		}
		byte[] result = new byte[count];
		cursor.bnip(data, offset, position);
		if (isKeyed)
		{
			SyncPosition(cursor, lastOffset);
			DecryptBlocks(cursor, result, count);
			lastPosition = cursor.bnip();
		}
		else
		{
			cursor.bnip(result, 0, count);
		}
		return result;
	}

	private void Seek(ulong from, ulong to, ushort offset)
	{
		if (to == from)
		{
			return;
		}
		uint fromBlock = GetBlockNumber(from);
		ushort fromOffset = GetBlockOffset(from);
		uint toBlock = GetBlockNumber(to);
		ushort toOffset = GetBlockOffset(to);
		// Example with 1024-byte blocks: moving from 100 to 300 passes 200 to sfz. Moving from 300
		// to 100, or to any other block, first passes the target block to sfy and then measures
		// the gap from offset 0.
		if (toBlock != fromBlock || toOffset < fromOffset)
		{
			cipher.sfy(toBlock);
			fromOffset = 0;
		}
		if (toOffset > fromOffset)
		{
			cipher.sfz((uint)toOffset - (uint)fromOffset);
		}
	}

	private ushort DecryptBlocks(BinaryCursor source, byte[] buffer, ushort count)
	{
		ushort readTotal = 0;
		ushort index = 0;
		ushort remaining = count;
		while (remaining > 0)
		{
			// Chunks never cross a block boundary. At position 1000 with 100 bytes, 24 are
			// decrypted, sfy gets block 1, and the other 76 follow.
			ushort available = (ushort)(blockSize - GetBlockOffset(source.bnip()));
			ushort chunk = (ushort)Math.Min(remaining, available);
			readTotal += (ushort)source.bnip(buffer, index, chunk);
			cipher.sfy(buffer, index, chunk, buffer, index, chunk);
			if (GetBlockOffset(source.bnip()) == 0)
			{
				cipher.sfy(GetBlockNumber(source.bnip()));
			}
			index += chunk;
			remaining -= chunk;
		}
		return readTotal;
	}

	internal bool VerifyPassword(string passwordText, byte[] docSalt, byte[] verifier, byte[] hash)
	{
		if (docSalt.Length != 16 || verifier.Length != 16 || hash.Length != 16)
		{
			throw new ArgumentException();
		}
		if (passwordText == null || passwordText.Length == 0)
		{
			throw new ArgumentException(StringTable.xjd(-301428545));
		}
		// The password is encoded as UTF-16 little-endian. On a failed check, false is returned
		// and isKeyed stays as it was.
		passwordBytes = Encoding.Unicode.GetBytes(passwordText);
		Array.Copy(docSalt, salt, docSalt.Length);
		cipher.sfy(passwordBytes, salt);
		if (!cipher.sfz(verifier, hash))
		{
			return false;
		}
		isKeyed = true;
		verifierSalt = verifier;
		verifierHash = hash;
		password = passwordText;
		return true;
	}

	private uint GetBlockNumber(ulong position)
	{
		return (uint)(position / blockSize);
	}

	private ushort GetBlockOffset(ulong position)
	{
		return (ushort)(position % blockSize);
	}

	internal byte[] GetSalt()
	{
		return salt;
	}
}
