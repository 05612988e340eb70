/*
 * Derives and checks password-based encryption keys, and builds the encryption dictionary for
 * certificate-based encryption. EncryptionHelper holds stateless helpers that pad a password to 32
 * bytes, hash it into a key, produce an RC4-encrypted check value, compare keys per revision and
 * mask permission flags. It also runs an iterated AES-and-hash derivation that picks SHA-256, -384
 * or -512 in each round. CertificateEncryptor is stateful: CreateEncryptionDictionary fills seed,
 * recipients, keyBits, encryptMetadata and fileKey, then BuildEncryptDictionary writes entries
 * chosen by algorithm, taking recipient strings from recipientBlobs. BuildRecipientInfo wraps the
 * seed and permissions in a DER envelope whose content key is RSA-encrypted to one certificate.
 */
using DraneZo;
using DraneZo.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal static partial class EncryptionHelper
{
	/// <summary>
	/// Returns a 32-byte buffer: the first min(32, length) password bytes, then bytes from the
	/// start of Padding for the rest. Example: a 5-byte password fills positions 0-4 and takes
	/// Padding[0..26] for positions 5-31; a 40-byte password is cut to 32. A null password throws
	/// on password.Length.
	/// </summary>
	internal static byte[] PadKey(byte[] password)
	{
		byte[] padded = new byte[32];
		for (int i = 0; i < Math.Min(32, password.Length); i++)
		{
			padded[i] = password[i];
		}
		if (password.Length < 32)
		{
			for (int j = password.Length; j < 32; j++)
			{
				padded[j] = EncryptionHelper.Padding[j - password.Length];
			}
		}
		return padded;
	}

	/// <summary>
	/// Returns a new array with each byte XORed with mask, leaving the input unchanged. Example:
	/// mask 3 turns key byte 0x10 into 0x13.
	/// </summary>
	internal static byte[] XorBytes(byte[] data, byte mask)
	{
		byte[] result = new byte[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			result[i] = (byte)(data[i] ^ mask);
		}
		return result;
	}

	/// <summary>
	/// Hashes the padded password once, and for revision 3 and above rehashes the whole digest 50
	/// more times, then keeps its first keyLength bytes. keyLength must not exceed the digest size
	/// (20 for SHA-1), or Array.Copy throws.
	/// </summary>
	internal static byte[] DeriveHash(byte[] password, int keyLength, byte revision, HashAlgorithm hash)
	{
		byte[] padded = EncryptionHelper.PadKey(password);
		hash.Initialize();
		byte[] digest = hash.ComputeHash(padded);
		if (revision >= 3)
		{
			for (int i = 0; i < 50; i++)
			{
				digest = hash.ComputeHash(digest);
			}
		}
		byte[] result = new byte[keyLength];
		Array.Copy(digest, result, keyLength);
		return result;
	}

	/// <summary>
	/// Revision 2 RC4-encrypts Padding with the file key. Later revisions hash Padding plus the
	/// document ID, RC4-encrypt that digest with the key, then run 19 more RC4 passes, and return
	/// 32 bytes.
	/// </summary>
	internal static byte[] ComputeEncryptionHash(byte[] password, int keyLength, byte revision, bool encryptMetadata, int permissions, byte[] documentId, byte[] ownerEntry, HashAlgorithm hash)
	{
		byte[] key = EncryptionHelper.ComputeFileEncryptionKey(password, keyLength, revision, encryptMetadata, permissions, documentId, ownerEntry, hash);
		byte[] result;
		if (revision == 2)
		{
			result = Rc4Cipher3.Rc4Transform(EncryptionHelper.Padding, key);
		}
		else
		{
			hash.Initialize();
			hash.TransformBlock(EncryptionHelper.Padding, 0, EncryptionHelper.Padding.Length, EncryptionHelper.Padding, 0);
			// A missing document ID is hashed as zero bytes, so only Padding feeds the digest.
			if (documentId == null)
			{
				documentId = new byte[0];
			}
			hash.TransformFinalBlock(documentId, 0, documentId.Length);
			byte[] encrypted = Rc4Cipher3.Rc4Transform(hash.Hash, key);
			// Round r uses the key XORed with r + 1, so the masks run from 1 through 19, and each
			// pass encrypts the previous pass's output.
			for (byte round = 0; round < 19; round += 1)
			{
				encrypted = Rc4Cipher3.Rc4Transform(encrypted, EncryptionHelper.XorBytes(key, (byte)(round + 1)));
			}
			// The encrypted digest is copied to the start and then bytes 16-31 are zeroed, so only
			// 16 bytes carry data. With a 20-byte digest, bytes 16-19 are overwritten. The copy
			// needs the digest to be at most 32 bytes.
			result = new byte[32];
			encrypted.CopyTo(result, 0);
			for (byte index = 16; index < result.Length; index += 1)
			{
				result[(int)index] = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Revisions below 3 need equal lengths and compare every byte; revisions 3 and 4 compare the
	/// first 16 bytes, and 5 and later the first 32. Both arrays must hold that many bytes or
	/// indexing throws. The first differing byte returns false.
	/// </summary>
	internal static bool KeysMatch(int revision, byte[] expected, byte[] actual)
	{
		if (revision < 3 && expected.Length != actual.Length)
		{
			return false;
		}
		int count = (revision < 3) ? expected.Length : ((revision < 5) ? 16 : 32);
		for (int i = 0; i < count; i++)
		{
			if (expected[i] != actual[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Each mask ORs in a fixed negative constant, which sets every bit from 13 up among others;
	/// this form and MakeKeyMaskLarge also clear bits 0 and 1 with &amp; -4.
	/// </summary>
	internal static int MakeKeyMaskSmall(int permissions)
	{
		return (permissions | -8000) & -4;
	}

	/// <summary>
	/// Unlike the other two, this keeps bit 1 of permissions and always sets bit 0, since -7999 is
	/// odd. BuildEncryptDictionary and BuildRecipientInfo both use it.
	/// </summary>
	internal static int MakeKeyMaskMedium(int permissions)
	{
		return permissions | -7999;
	}

	/// <summary>
	/// Example: MakeKeyMaskLarge(4) gives (4 | -64) &amp; -4 = -60, since -64 sets bits 6 and up.
	/// </summary>
	internal static int MakeKeyMaskLarge(int permissions)
	{
		return (permissions | -64) & -4;
	}

	/// <summary>
	/// Iterated derivation returning 32 bytes. A hash of password, salt and userKey seeds a 64-byte
	/// state; its bytes 0-15 become the AES key and bytes 16-31 the IV. Each round encrypts 64
	/// repetitions of password, the state's first hashLength bytes and userKey, hashes the output,
	/// and reloads state, key and IV from that digest. A null password counts as empty.
	/// </summary>
	internal static byte[] DeriveFileKey(byte[] password, byte[] salt, byte[] userKey, HashAlgorithm hash)
	{
		if (password == null)
		{
			password = Array.Empty<byte>();
		}
		// Starts at 32 to match the initial state; each round resets it to the chosen digest size,
		// which sets how many state bytes the next round reads.
		int hashLength = 32;
		byte[] input = new byte[password.Length + salt.Length + userKey.Length];
		Array.Copy(password, 0, input, 0, password.Length);
		Array.Copy(salt, 0, input, password.Length, salt.Length);
		if (userKey.Length != 0)
		{
			Array.Copy(userKey, 0, input, password.Length + salt.Length, userKey.Length);
		}
		byte[] state = new byte[64];
		// hash must yield at least 32 bytes, as SHA-256 does, or this copy throws; the other 32
		// state bytes stay zero until a longer digest fills them.
		Array.Copy(hash.ComputeHash(input), state, 32);
		byte[] aesKey = new byte[16];
		Array.Copy(state, aesKey, 16);
		byte[] aesIv = new byte[16];
		Array.Copy(state, 16, aesIv, 0, 16);
		byte[] digest = null;
		byte[] chunk = new byte[hashLength];
		HashAlgorithm roundHash = null;
		int round = 0;
		// At least 64 rounds run, because chunk starts zero-filled; after that the test uses the
		// last byte of the newest chunk plus 32, so there are at most 287 rounds. Example: at
		// round 64 a last byte of 40 gives 64 < 72 and another round runs, while 20 gives 64 < 52
		// and the loop stops.
		while (round < 64 || round < (int)chunk[chunk.Length - 1] + 32)
		{
			// block holds the previous digest from the state: 32 bytes in the first round, then
			// 32, 48 or 64 bytes.
			byte[] block = new byte[hashLength];
			Array.Copy(state, 0, block, 0, block.Length);
			byte[] encrypted = null;
			// A new cipher each round picks up the key and IV set at the end of the previous
			// round.
			AesCipher cipher = new AesCipher();
			cipher.SetInitVector(aesIv);
			cipher.SetKey(aesKey);
			MemoryStream memoryStream = new MemoryStream();
			try
			{
				int consumed = 0;
				List<byte[]> chunks = new List<byte[]>();
				for (int j = 0; j < 64; j++)
				{
					if (password.Length != 0)
					{
						memoryStream.Write(password, 0, password.Length);
					}
					memoryStream.Write(block, 0, block.Length);
					if (userKey.Length != 0)
					{
						memoryStream.Write(userKey, 0, userKey.Length);
					}
					memoryStream.Position = 0L;
					encrypted = cipher.EncryptStream(memoryStream);
					// Only the first of the 64 encryptions picks the digest: the sum of its first
					// 16 bytes mod 3 gives 0 for SHA-256 (32 bytes), 1 for SHA-384 (48) and 2 for
					// SHA-512 (64). Example: a sum of 1000 gives 1, so SHA-384. The sum is never
					// negative, so one case always matches.
					if (j == 0)
					{
						int sum = 0;
						for (int k = 0; k < 16; k++)
						{
							sum += (int)encrypted[k];
						}
						switch (sum % 3)
						{
						case 0:
							hashLength = 32;
							roundHash = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha256);
							break;
						case 1:
							hashLength = 48;
							roundHash = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha384);
							break;
						case 2:
							hashLength = 64;
							roundHash = DigestAlgorithms.CreateHashAlgorithm(DigestHashAlgorithm.Sha512);
							break;
						}
					}
					// consumed holds the previous output length, so each chunk keeps only the
					// bytes past it; the last chunk also feeds the loop condition.
					if (roundHash != null)
					{
						chunk = new byte[encrypted.Length - consumed];
						Array.Copy(encrypted, consumed, chunk, 0, chunk.Length);
						consumed = encrypted.Length;
						chunks.Add(chunk);
					}
				}
				// The chunks go to the round hash in order, and the final block takes encrypted
				// from offset. The digest's first hashLength bytes replace the state, and its
				// bytes 0-15 and 16-31 become the next key and IV.
				if (roundHash != null && encrypted != null)
				{
					int offset = 0;
					foreach (byte[] part in chunks)
					{
						offset += roundHash.TransformBlock(part, 0, part.Length, encrypted, offset);
					}
					roundHash.TransformFinalBlock(encrypted, offset, encrypted.Length - offset);
					digest = roundHash.Hash;
					Array.Copy(digest, 0, state, 0, hashLength);
					Array.Copy(digest, 0, aesKey, 0, 16);
					Array.Copy(digest, 16, aesIv, 0, 16);
				}
			}
			finally
			{
				memoryStream.Dispose();
			}
			round++;
		}
		// Takes the first 32 bytes of the last digest, which every chosen algorithm provides.
		byte[] result = new byte[32];
		if (digest != null)
		{
			Array.Copy(digest, 0, result, 0, 32);
		}
		return result;
	}

	/// <summary>
	/// Maps an algorithm to a key length in bytes: 5 for RC4x40, 16 for AESx128 and 32 for AESx256.
	/// RC4x128 gives keyBits / 8, or 16 when keyBits is zero or negative; for example keyBits 96
	/// gives 12. Any other value throws PdfException.
	/// </summary>
	internal static int GetKeyLength(CryptoAlgorithm algorithm, int keyBits)
	{
		switch (algorithm)
		{
		case CryptoAlgorithm.RC4x40:
			return 5;
		case CryptoAlgorithm.RC4x128:
			if (keyBits <= 0)
			{
				return 16;
			}
			return keyBits / 8;
		case CryptoAlgorithm.AESx128:
			return 16;
		case CryptoAlgorithm.AESx256:
			return 32;
		default:
			throw new PdfException(StringDecoder2.GetString(1581106640));
		}
	}

	/// <summary>
	/// Filler that PadKey appends and ComputeEncryptionHash hashes or encrypts; PadKey indexes up
	/// to its 32 entries.
	/// </summary>
	private static readonly byte[] Padding = new byte[]
	{
		0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41,
		0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
		0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80,
		0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
	};
}

internal sealed partial class CertificateEncryptor
{
	internal CertificateEncryptionOptions GetEncryptionOptions()
	{
		return this.options;
	}

	private void SetEncryptionOptions(CertificateEncryptionOptions value)
	{
		this.options = value;
	}

	/// <summary>
	/// Sets all per-dictionary state in order: a fresh 20-byte random seed, then one
	/// CertificateBinding per certificate at the given level. Next come keyBits and encryptMetadata
	/// from GetDigestAlgorithm, then fileKey. Calling it again replaces all of these. The options
	/// are stored before the dictionary is built.
	/// </summary>
	internal INamedValueMap CreateEncryptionDictionary(DocumentContext document, EncryptionLevel level, CryptoAlgorithm algorithm, IList<X509Certificate2> certificates)
	{
		this.seed = new byte[20];
		using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
		{
			randomNumberGenerator.GetBytes(this.seed);
		}
		this.recipients = new List<CertificateBinding>();
		foreach (X509Certificate2 certificate in certificates)
		{
			this.recipients.Add(new CertificateBinding(certificate, level));
		}
		DigestHashAlgorithm digestAlgorithm = this.GetDigestAlgorithm(algorithm, out this.keyBits, out this.encryptMetadata);
		byte[] digest = this.ComputeKeyDigest(digestAlgorithm);
		// keyBits must already be set by GetDigestAlgorithm, giving 5, 16 or 32 bytes; the digest
		// needs at least that many, for example 32 for AESx256, or Array.Copy throws.
		this.fileKey = new byte[this.keyBits / 8];
		Array.Copy(digest, 0, this.fileKey, 0, this.fileKey.Length);
		this.SetEncryptionOptions(new CertificateEncryptionOptions(certificates, level, algorithm, this.keyBits, this.fileKey, this.encryptMetadata));
		return this.BuildEncryptDictionary(document, algorithm, level);
	}

	/// <summary>
	/// Writes a number from MakeKeyMaskMedium(level) first, then the algorithm's entries. Every
	/// branch that lists recipients shares the one array built from recipientBlobs. An unknown
	/// algorithm throws ArgumentOutOfRangeException after the number is set.
	/// </summary>
	private INamedValueMap BuildEncryptDictionary(DocumentContext document, CryptoAlgorithm algorithm, EncryptionLevel level)
	{
		INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(document, null);
		IMutableNodeList recipientList = this.CreateRecipientsArray(document);
		dictionary.SetChild(StringDecoder2.GetString(1580727666), PdfObjectFactory.CreateNumber(EncryptionHelper.MakeKeyMaskMedium((int)level)));
		switch (algorithm)
		{
		case CryptoAlgorithm.RC4x40:
			this.AddRc4x40Entries(document, dictionary, recipientList);
			break;
		case CryptoAlgorithm.RC4x128:
			this.AddRc4x128Entries(document, dictionary, recipientList);
			break;
		case CryptoAlgorithm.AESx128:
			this.AddAes128Entries(document, dictionary, recipientList);
			break;
		case CryptoAlgorithm.AESx256:
			this.AddAes256Entries(document, dictionary, recipientList);
			break;
		default:
			throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1581119935), algorithm, null);
		}
		return dictionary;
	}

	/// <summary>
	/// The two AES variants add the same entries and differ only in the number (5 against 4), the
	/// filter key length (256 against 128) and the method name.
	/// </summary>
	private void AddAes256Entries(DocumentContext document, INamedValueMap dictionary, IMutableNodeList recipientList)
	{
		dictionary.AddChild(StringDecoder2.GetString(1580232699), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119876)));
		dictionary.AddChild(StringDecoder2.GetString(1581116427), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119920)));
		dictionary.AddChild(StringDecoder2.GetString(1580565914), PdfObjectFactory.CreateNumber(5));
		this.AddCryptFilter(document, dictionary, recipientList, this.encryptMetadata, 256, StringDecoder2.GetString(1581119580));
	}

	private void AddAes128Entries(DocumentContext document, INamedValueMap dictionary, IMutableNodeList recipientList)
	{
		dictionary.AddChild(StringDecoder2.GetString(1580232699), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119876)));
		dictionary.AddChild(StringDecoder2.GetString(1581116427), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119920)));
		dictionary.AddChild(StringDecoder2.GetString(1580565914), PdfObjectFactory.CreateNumber(4));
		this.AddCryptFilter(document, dictionary, recipientList, this.encryptMetadata, 128, StringDecoder2.GetString(1581121484));
	}

	/// <summary>
	/// With encryptMetadata set, this writes number 2 and puts the recipients straight into the
	/// dictionary. Otherwise it writes number 4 and routes recipients through a crypt filter with
	/// the flag false. GetDigestAlgorithm sets encryptMetadata to true for every algorithm it
	/// accepts, so calls from CreateEncryptionDictionary take the first branch.
	/// </summary>
	private void AddRc4x128Entries(DocumentContext document, INamedValueMap dictionary, IMutableNodeList recipientList)
	{
		dictionary.AddChild(StringDecoder2.GetString(1580232699), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119876)));
		dictionary.AddChild(StringDecoder2.GetString(1580350018), PdfObjectFactory.CreateNumber(128));
		if (this.encryptMetadata)
		{
			dictionary.AddChild(StringDecoder2.GetString(1580565914), PdfObjectFactory.CreateNumber(2));
			dictionary.AddChild(StringDecoder2.GetString(1581116427), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119568)));
			dictionary.AddChild(StringDecoder2.GetString(1581119612), recipientList);
			return;
		}
		dictionary.AddChild(StringDecoder2.GetString(1580565914), PdfObjectFactory.CreateNumber(4));
		dictionary.AddChild(StringDecoder2.GetString(1581116427), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119920)));
		this.AddCryptFilter(document, dictionary, recipientList, false, 128, StringDecoder2.GetString(1581121315));
	}

	/// <summary>
	/// RC4x40 has no crypt filter: length 40, number 1 and the recipient array go straight into the
	/// dictionary.
	/// </summary>
	private void AddRc4x40Entries(DocumentContext document, INamedValueMap dictionary, IMutableNodeList recipientList)
	{
		dictionary.AddChild(StringDecoder2.GetString(1580232699), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119876)));
		dictionary.AddChild(StringDecoder2.GetString(1581116427), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581119568)));
		dictionary.AddChild(StringDecoder2.GetString(1580350018), PdfObjectFactory.CreateNumber(40));
		dictionary.AddChild(StringDecoder2.GetString(1580565914), PdfObjectFactory.CreateNumber(1));
		dictionary.AddChild(StringDecoder2.GetString(1581119612), recipientList);
	}

	/// <summary>
	/// Builds one filter dictionary with the recipients, the metadata flag, the method name and the
	/// key length in bits, and nests it under a single name in a second dictionary. The two final
	/// entries refer to that same name, so they must match the key used in filters.
	/// </summary>
	private void AddCryptFilter(DocumentContext document, INamedValueMap dictionary, IMutableNodeList recipientList, bool encryptMetadata, int keyLength, string method)
	{
		INamedValueMap filter = PdfObjectFactory.CreateStreamDictionary(document, null);
		filter.AddChild(StringDecoder2.GetString(1581119612), recipientList);
		filter.AddChild(StringDecoder2.GetString(1581121509), PdfObjectFactory.CreateBoolean(encryptMetadata));
		filter.AddChild(StringDecoder2.GetString(1581121338), PdfObjectFactory.CreateName(method));
		filter.AddChild(StringDecoder2.GetString(1580350018), PdfObjectFactory.CreateNumber(keyLength));
		INamedValueMap filters = PdfObjectFactory.CreateStreamDictionary(document, null);
		filters.AddChild(StringDecoder2.GetString(1581121304), filter);
		dictionary.AddChild(StringDecoder2.GetString(1581196360), filters);
		dictionary.AddChild(StringDecoder2.GetString(1581119503), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581121304)));
		dictionary.AddChild(StringDecoder2.GetString(1581119488), PdfObjectFactory.CreateName(StringDecoder2.GetString(1581121304)));
	}

	/// <summary>
	/// Each blob becomes a string through Latin-1, which maps every byte 0-255 to exactly one
	/// character; an empty recipientBlobs gives an empty array.
	/// </summary>
	private IMutableNodeList CreateRecipientsArray(DocumentContext document)
	{
		IMutableNodeList recipientList = PdfObjectFactory.CreateArray(document);
		foreach (byte[] blob in this.recipientBlobs)
		{
			recipientList.Add(PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(blob), document));
		}
		return recipientList;
	}

	/// <summary>
	/// Builds one recipient's DER bytes. A random key AES-CBC encrypts the 24-byte seedData, and
	/// that key is RSA-encrypted to the certificate. Version 0, a set holding the recipient, and a
	/// content sequence are then wrapped in an outer sequence with an object identifier and an
	/// explicit [0] tag. It needs seed set by CreateEncryptionDictionary.
	/// </summary>
	private byte[] BuildRecipientInfo(CertificateBinding binding)
	{
		X509Certificate2 certificate = binding.certificate;
		int permissions = EncryptionHelper.MakeKeyMaskMedium((int)binding.keyMaterial);
		byte[] seedData = new byte[24];
		Array.Copy(this.seed, 0, seedData, 0, 20);
		byte[] permissionBytes = BitConverter.GetBytes(permissions);
		// BitConverter follows host byte order, so little-endian hosts reverse the bytes to put
		// the most significant first. Example: -60 is stored as FF FF FF C4 at positions 20-23.
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(permissionBytes);
		}
		Array.Copy(permissionBytes, 0, seedData, 20, permissionBytes.Length);
		byte[] contentKey;
		byte[] encryptedContent;
		TaggedOperand contentAlgorithm = CertificateEncryptor.EncryptSeed(seedData, out contentKey, out encryptedContent);
		AsnElement recipientInfo = this.CreateKeyTransRecipient(certificate, contentKey);
		AsnElement encryptedData = this.CreateEncryptedContent(encryptedContent);
		AsnElement recipientSet = DerHelpers.EmptySet();
		recipientSet.AddChild(recipientInfo);
		AsnElement contentInfo = DerHelpers.EmptySequence();
		contentInfo.AddChild(new AsnElement(Asn1Tag.ObjectIdentifier, AsnEncoding.EncodeObjectIdentifier(StringDecoder2.GetString(1581119509))));
		contentInfo.AddChild(contentAlgorithm);
		contentInfo.AddChild(encryptedData);
		AsnElement envelopedData = DerHelpers.EmptySequence();
		// new byte[1] is a single zero byte, the INTEGER 0 used as a version here and in
		// CreateKeyTransRecipient.
		envelopedData.AddChild(new AsnElement(Asn1Tag.Integer, new byte[1]));
		envelopedData.AddChild(recipientSet);
		envelopedData.AddChild(contentInfo);
		AsnElement root = DerHelpers.EmptySequence();
		root.AddChild(new AsnElement(Asn1Tag.ObjectIdentifier, AsnEncoding.EncodeObjectIdentifier(StringDecoder2.GetString(1581119550))));
		AsnElement explicitContent = new AsnElement(Asn1Tag.ContextConstructed0);
		explicitContent.AddChild(envelopedData);
		root.AddChild(explicitContent);
		byte[] result;
		using (MemoryStream memoryStream = new MemoryStream())
		{
			root.WriteTo(memoryStream);
			result = memoryStream.ToArray();
		}
		return result;
	}

	private AsnElement CreateEncryptedContent(byte[] data)
	{
		return new AsnElement(128, data);
	}

	/// <summary>
	/// Recipient sequence: version 0, the issuer name with the serial number, an algorithm
	/// identifier from the certificate's public-key OID with NULL parameters, and the RSA-encrypted
	/// content key.
	/// </summary>
	private AsnElement CreateKeyTransRecipient(X509Certificate2 certificate, byte[] contentKey)
	{
		byte[] encryptedKey = CertificateEncryptor.EncryptWithPublicKey(contentKey, certificate);
		AsnElement recipient = DerHelpers.EmptySequence();
		recipient.AddChild(new AsnElement(Asn1Tag.Integer, new byte[1]));
		recipient.AddChild(this.CreateIssuerAndSerial(certificate));
		recipient.AddChild(new TaggedOperand(certificate.PublicKey.Oid.Value, new AsnElement(Asn1Tag.Null, null)));
		recipient.AddChild(DerHelpers.WrapSequence(encryptedKey));
		return recipient;
	}

	private AsnElement CreateIssuerAndSerial(X509Certificate2 certificate)
	{
		AsnElement result = DerHelpers.EmptySequence();
		result.AddChild(new AsnElement(certificate.IssuerName.RawData));
		result.AddChild(DerHelpers.EncodeSerialNumber(certificate));
		return result;
	}

	/// <summary>
	/// Only certificates with an RSA public key are accepted; any other certificate throws
	/// PdfException. Encryption uses PKCS#1 v1.5 padding, and Clear runs in finally so the key
	/// object is cleared even when Encrypt throws.
	/// </summary>
	private static byte[] EncryptWithPublicKey(byte[] data, X509Certificate2 certificate)
	{
		RSA rsaPublicKey = RSACertificateExtensions.GetRSAPublicKey(certificate);
		if (rsaPublicKey == null)
		{
			throw new PdfException(StringDecoder2.GetString(1581119683));
		}
		byte[] result;
		try
		{
			result = rsaPublicKey.Encrypt(data, RSAEncryptionPadding.Pkcs1);
		}
		finally
		{
			rsaPublicKey.Clear();
		}
		return result;
	}

	/// <summary>
	/// Draws a fresh 32-byte key and 16-byte IV on each call, encrypts seedData in CBC mode, and
	/// returns an algorithm identifier carrying the IV; the key leaves only through contentKey.
	/// </summary>
	private static TaggedOperand EncryptSeed(byte[] seedData, out byte[] contentKey, out byte[] encryptedContent)
	{
		contentKey = new byte[32];
		byte[] initVector = new byte[16];
		using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
		{
			randomNumberGenerator.GetBytes(contentKey);
			randomNumberGenerator.GetBytes(initVector);
		}
		encryptedContent = AesEncryptionHelper.Encrypt(seedData, initVector, contentKey, CipherMode.CBC);
		return new TaggedOperand(StringDecoder2.GetString(1581119620), DerHelpers.WrapSequence(initVector));
	}

	/// <summary>
	/// Besides the digest, sets bits to 40, 128, 128 or 256 and metadata to true for every accepted
	/// algorithm; only AESx256 uses SHA-256. An unknown value throws with bits left at 0.
	/// </summary>
	private DigestHashAlgorithm GetDigestAlgorithm(CryptoAlgorithm algorithm, out int bits, out bool metadata)
	{
		bits = 0;
		metadata = true;
		switch (algorithm)
		{
		case CryptoAlgorithm.RC4x40:
			bits = 40;
			return DigestHashAlgorithm.Sha1;
		case CryptoAlgorithm.RC4x128:
			bits = 128;
			return DigestHashAlgorithm.Sha1;
		case CryptoAlgorithm.AESx128:
			bits = 128;
			return DigestHashAlgorithm.Sha1;
		case CryptoAlgorithm.AESx256:
			bits = 256;
			return DigestHashAlgorithm.Sha256;
		default:
			throw new PdfException(StringDecoder2.GetString(1581119658));
		}
	}

	/// <summary>
	/// Encoded recipient entries that CreateRecipientsArray reads; the list is created once per
	/// encryptor and never replaced.
	/// </summary>
	private readonly List<byte[]> recipientBlobs = new List<byte[]>();

	/// <summary>
	/// 20 random bytes from CreateEncryptionDictionary, copied into the start of each recipient's
	/// seedData.
	/// </summary>
	private byte[] seed;

	private List<CertificateBinding> recipients;

	private int keyBits;

	private bool encryptMetadata;

	/// <summary>
	/// keyBits / 8 bytes, also handed to the stored options.
	/// </summary>
	private byte[] fileKey;

	private CertificateEncryptionOptions options;
}
