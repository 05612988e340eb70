/*
 * Handles keyed data for type codes 13, 14, 15 and 24, checked at construction, and branches on
 * the type held in aslz. One public constructor fills the buffer side (source, handle). The other
 * fills the hash side (keyProvider and the two package derivers). Types 14 and 24 write and read a
 * package object and its content blob next to the key bytes. Type 15 relies on a formatter and an
 * index. Type 13 uses zero-filled package bytes. ToContentStream joins the package bytes with
 * encryptedData and then clears that data.
 */
using System;
using System.IO;

internal sealed class EmbeddedObjectStorage : CipherBase4
{
	protected IByteBuffer source;

	protected IHashProvider keyProvider;

	protected Header5 handle;

	protected byte[] rawData;

	protected byte[] encryptedData;

	protected ObjectReference embeddedPackage;

	protected IdBox compoundPackage;

	protected Content contentStream;

	protected IMessageSigner formatter;

	protected CipherProcessor formatIndex;

	protected Decoder result;

	/// <summary>
	/// Each method needs the fields its constructor sets. WriteToStream uses source, while
	/// SerializeToBytes and ReadEncrypted use keyProvider.
	/// </summary>
	private EmbeddedObjectStorage(int algType, IByteBuffer saDecryptor, IHashProvider saEncryptor, Header5 csp, ObjectReference oldKeyDeriver, IdBox newKeyDeriver)
		: base(ValidateAlgorithm(algType))
	{
		source = saDecryptor;
		keyProvider = saEncryptor;
		handle = csp;
		embeddedPackage = oldKeyDeriver;
		compoundPackage = newKeyDeriver;
	}

	public EmbeddedObjectStorage(int algType, IByteBuffer decryptor, Header5 csp)
		: this(algType, decryptor, null, csp, null, null)
	{
	}

	public EmbeddedObjectStorage(int algType, IHashProvider encryptor, ObjectReference oldDeriver, IdBox newDeriver)
		: this(algType, null, encryptor, null, oldDeriver, newDeriver)
	{
	}

	/// <summary>
	/// Accepts 13 through 15 and 24. For example, 16 or 23 throws ArgumentException.
	/// </summary>
	private static int ValidateAlgorithm(int algType)
	{
		if ((algType < 13 || algType > 15) && algType != 24)
		{
			throw new ArgumentException(StringTable.xjd(-301648005), StringTable.xjd(-301658299));
		}
		return algType;
	}

	public override void ValidateNotPlain()
	{
		if (aslz == 15)
		{
			throw new ShortCodeException(80);
		}
	}

	/// <summary>
	/// Allowed only for type 15. Sets the formatter that ReadEncrypted's type-15 path signs with.
	/// </summary>
	public override void ReadFormatter(ISourceAdapter adapter)
	{
		if (aslz != 15)
		{
			throw new ShortCodeException(80);
		}
		formatter = BinaryHelper3.bhlv(adapter);
	}

	/// <summary>
	/// Allowed only for type 15. Sets formatIndex, which WriteToStream's type-15 path uses.
	/// </summary>
	public override void ReadIndex(EncryptionOptions options)
	{
		if (aslz != 15)
		{
			throw new ShortCodeException(10);
		}
		formatIndex = options.bbxf(0).aath(3);
	}

	/// <summary>
	/// Returns null when the digest is null and the type has no package (13 or 15). Otherwise it
	/// writes the digest, or bhln when there is none. Types 14 and 24 then write their package
	/// object and content blob, and throw if that package was never supplied.
	/// </summary>
	public override byte[] SerializeToBytes()
	{
		rawData = keyProvider.Digest();
		if (rawData == null && !IsPackaged())
		{
			return null;
		}
		MemoryStream memoryStream = new MemoryStream();
		if (rawData == null)
		{
			BinaryHelper3.bhlv(BinaryHelper3.bhln, memoryStream);
		}
		else
		{
			BinaryHelper3.bhlv(rawData, memoryStream);
		}
		if (aslz == 14)
		{
			if (embeddedPackage == null)
			{
				throw new ShortCodeException(80);
			}
			gcv.baxh(embeddedPackage, memoryStream);
			contentStream = asma.mub().lmm(embeddedPackage).anhg();
			WritePackageStream(memoryStream);
		}
		else if (aslz == 24)
		{
			if (compoundPackage == null)
			{
				throw new ShortCodeException(80);
			}
			akc.twx(compoundPackage, memoryStream);
			contentStream = asma.mub().lmm(compoundPackage).lur();
			ReadPackageStream(memoryStream);
		}
		return memoryStream.ToArray();
	}

	public override bool IsPackaged()
	{
		if (aslz != 14)
		{
			return aslz == 24;
		}
		return true;
	}

	/// <summary>
	/// Reads back what SerializeToBytes writes: the raw bytes, then for 14 or 24 the package object
	/// and the bytes stored as its content blob.
	/// </summary>
	public override void ReadFromStream(Stream stream)
	{
		rawData = BinaryHelper3.bhma(stream);
		if (aslz == 14)
		{
			embeddedPackage = gcv.baxh(asma, handle, stream);
			byte[] packageBytes = BinaryHelper3.bhlv(stream, 1);
			contentStream = asma.mub().lmm(embeddedPackage).anhg();
			StorePackage(packageBytes);
		}
		else if (aslz == 24)
		{
			compoundPackage = akc.twx(asma, stream);
			byte[] compoundBytes = BinaryHelper3.bhlu(stream, 1);
			contentStream = asma.mub().lmm(compoundPackage).lur();
			StoreCompound(compoundBytes);
		}
	}

	public override void WriteFormatter(ISourceAdapter adapter)
	{
		throw new ShortCodeException(80);
	}

	/// <summary>
	/// Feeds rawData into source, or resets source when it is null. Then both the result and the
	/// checksum must be non-null. The result is written, and a copy is kept in asma.mud().afkr
	/// before the type-specific trailer.
	/// </summary>
	public override void WriteToStream(Stream stream)
	{
		if (rawData == null)
		{
			source.Reset();
		}
		else
		{
			source.Write(rawData);
		}
		byte[] data = source.Read();
		if (data == null)
		{
			throw new ShortCodeException(80);
		}
		encryptedData = source.Checksum();
		if (encryptedData == null)
		{
			throw new ShortCodeException(80);
		}
		BinaryHelper3.bhlv(data, stream);
		asma.mud().afkr = ArrayCopier.acrp(data);
		if (aslz == 14)
		{
			WritePackageStream(stream);
		}
		else if (aslz == 24)
		{
			ReadPackageStream(stream);
		}
		else if (aslz == 15)
		{
			result = BinaryHelper3.bhlu(asma, formatIndex, stream);
		}
	}

	/// <summary>
	/// Hashes the bytes read with keyProvider and throws code 115 when that yields null. Then reads
	/// the trailer that matches the type.
	/// </summary>
	public override void ReadEncrypted(Stream stream)
	{
		byte[] data = BinaryHelper3.bhma(stream);
		encryptedData = keyProvider.Hash(data);
		if (encryptedData == null)
		{
			throw new ShortCodeException(115);
		}
		asma.mud().afkr = data;
		if (aslz == 14)
		{
			byte[] packageBytes = BinaryHelper3.bhlv(stream, 1);
			StorePackage(packageBytes);
		}
		else if (aslz == 24)
		{
			byte[] compoundBytes = BinaryHelper3.bhlu(stream, 1);
			StoreCompound(compoundBytes);
		}
		else if (aslz == 15)
		{
			byte[] signedBytes = BinaryHelper3.bhlu(asma, stream);
			result = formatter.Sign(new ViewAdapter(asma), signedBytes);
		}
	}

	/// <summary>
	/// Output is the package bytes followed by encryptedData. The buffer is presized to 4 plus both
	/// lengths. encryptedData is zeroed and dropped afterwards, so a second call needs a new
	/// WriteToStream or ReadEncrypted first.
	/// </summary>
	public override Decoder ToContentStream()
	{
		byte[] packageBytes = GetPackageBytes(encryptedData.Length);
		MemoryStream memoryStream = new MemoryStream(4 + packageBytes.Length + encryptedData.Length);
		BinaryHelper3.bhlv(packageBytes, memoryStream);
		BinaryHelper3.bhlv(encryptedData, memoryStream);
		Array.Clear(encryptedData, 0, encryptedData.Length);
		encryptedData = null;
		return asma.mub().lmm(memoryStream.ToArray());
	}

	protected void WritePackageStream(Stream stream)
	{
		BinaryHelper3.bhlv(contentStream.GetBlob(), stream);
	}

	protected void ReadPackageStream(Stream stream)
	{
		BinaryHelper3.bhlu(contentStream.GetBlob(), stream);
	}

	/// <summary>
	/// Type 13 returns size zero bytes. Types 14 and 24 need contentStream, and 15 needs result.
	/// Any other state throws code 80.
	/// </summary>
	protected byte[] GetPackageBytes(int size)
	{
		if (aslz == 13)
		{
			return new byte[size];
		}
		if ((aslz == 14 || aslz == 24) && contentStream != null)
		{
			return contentStream.Encoder().ahkj();
		}
		if (aslz == 15 && result != null)
		{
			return result.ahkj();
		}
		throw new ShortCodeException(80);
	}

	protected void StorePackage(byte[] data)
	{
		contentStream.SetBlob(data);
	}

	/// <summary>
	/// Registers the bytes under the package id through akc.twx before setting them as the blob.
	/// </summary>
	protected void StoreCompound(byte[] data)
	{
		akc.twx(compoundPackage.GetId(), data);
		contentStream.SetBlob(data);
	}
}
