/*
 * Parses a binary header whose first 4 bytes must match a fixed ASCII signature; otherwise a
 * CellsException of type FileFormat is thrown. The remaining fields are read in declaration order
 * by ByteReader2.apro, which gets the position and remaining length by reference. The read ends
 * with the 16-byte salt and nonce.
 */
using System.Text;
using Aspose.Cells;

internal sealed class HeaderParser
{
	public HeaderParser(byte[] data)
	{
		if (Encoding.ASCII.GetString(data, 0, 4) != StringTable.xjd(-301352439))
		{
			throw new CellsException(ExceptionType.FileFormat, StringTable.xjd(-301352442));
		}
		int length = data.Length;
		// Reading starts right after the 4 signature bytes.
		int position = 4;
		this.salt = new byte[16];
		this.nonce = new byte[16];
		ByteReader2.apro(data, ref position, ref length, ref this.version);
		ByteReader2.apro(data, ref position, ref length, ref this.headerSize);
		ByteReader2.apro(data, ref position, ref length, ref this.flags);
		ByteReader2.apro(data, ref position, ref length, ref this.sizeExtra);
		ByteReader2.apro(data, ref position, ref length, ref this.algorithmId);
		ByteReader2.apro(data, ref position, ref length, ref this.hashAlgorithmId);
		ByteReader2.apro(data, ref position, ref length, ref this.reserved1);
		ByteReader2.apro(data, ref position, ref length, ref this.keySize);
		ByteReader2.apro(data, ref position, ref length, ref this.providerType);
		ByteReader2.apro(data, ref position, ref length, ref this.reserved2);
		ByteReader2.apro(data, ref position, ref length, ref this.saltSize);
		ByteReader2.apro(data, ref position, ref length, ref this.verifierSize);
		// The order of these calls fixes which bytes each field receives, since every call shares
		// the same position and length.
		ByteReader2.apro(data, ref position, ref length, ref this.salt);
		ByteReader2.apro(data, ref position, ref length, ref this.nonce, 16);
	}

	public char[] signature;

	public int version;

	public int headerSize;

	public int flags;

	public uint sizeExtra;

	public int algorithmId;

	public int hashAlgorithmId;

	public int reserved1;

	public int keySize;

	public int providerType;

	public uint reserved2;

	public int saltSize;

	public uint verifierSize;

	public byte[] salt;

	public byte[] nonce;
}
