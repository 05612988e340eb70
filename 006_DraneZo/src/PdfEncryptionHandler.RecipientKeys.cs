/*
 * Recovers the file key for a PDF encrypted to certificate recipients. ApplyEncryption either
 * copies a preset key, hash algorithm and cipher from the certificate options, or reads the cipher
 * and key length from the encryption dictionary. On that second path it finds the recipient whose
 * serial matches the certificate and decrypts its content key with the RSA private key. That
 * content key then decrypts the enveloped seed, whose last four bytes give the permissions, and
 * the file key is derived from it. The chosen cipher, permissions and key end up on the object
 * returned by btnl() and through btni and btnh.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Security;

internal sealed partial class PdfEncryptionHandler : ModuleHandler
{
	internal static readonly byte[] CryptKeyBuffer = new byte[32];

	public override void ApplyEncryption()
	{
		// A non-null hiwu() on the certificate options selects the preset-key path, which skips
		// recipient lookup.
		if (this.btnl().akno().hiwu() != null)
		{
			this.UsePresetKey();
		}
		else
		{
			this.DecryptRecipientKey();
		}
	}

	private void DecryptRecipientKey()
	{
		INamedNodeCollection encryptDictionary = this.btnl().akmo().__nda15eeb9a15ff1c13376c10c();
		CertificateEncryptionOptions certificateEncryptionOptions = this.btnl().akno();
		int keyLength;
		bool encryptMetadata;
		DigestHashAlgorithm digestHashAlgorithm;
		// The cipher is stored before the key is computed; keyLength, encryptMetadata and the hash
		// algorithm come from the same dictionary read.
		this.btnl().akmz(this.ReadCryptoAlgorithm(encryptDictionary, out keyLength, out encryptMetadata, out digestHashAlgorithm));
		byte[] array = this.ComputeEncryptionKey(encryptDictionary, certificateEncryptionOptions, encryptMetadata, digestHashAlgorithm);
		// The key array is keyLength / 8 bytes (16 for a 128-bit key) and is set before the
		// derived bytes are copied into the start of btnh() for its full length.
		byte[] key = new byte[keyLength / 8];
		this.btni(key);
		Array.Copy(array, 0, this.btnh(), 0, this.btnh().Length);
		this.btmu(DigestHelper2.GetDefaultHashAlgorithm());
	}

	private void UsePresetKey()
	{
		this.btni(this.btnl().akno().hiwy());
		this.btmu(DigestHelper2.GetDefaultHashAlgorithm());
		this.btnl().akmz(this.btnl().akno().hiww());
	}

	private CryptoAlgorithm ReadCryptoAlgorithm(INamedNodeCollection encryptDictionary, out int keyLength, out bool encryptMetadata, out DigestHashAlgorithm hashAlgorithm)
	{
		// Without the version entry the dictionary is refused outright; the defaults below apply
		// only to versions that leave a value unset.
		if (!encryptDictionary.Contains(StringTable5.Lookup(-844883851)))
		{
			throw new NotSupportedException(StringTable5.Lookup(-844350278));
		}
		keyLength = 0;
		encryptMetadata = true;
		hashAlgorithm = DigestHashAlgorithm.Sha1;
		int version = encryptDictionary.Get(StringTable5.Lookup(-844883851)).__n7cd3014c58b48086f2484ecf().GetInt();
		switch (version)
		{
		case 1:
			encryptMetadata = true;
			// Version 1 is fixed at 40-bit RC4 with SHA-1.
			keyLength = 40;
			hashAlgorithm = DigestHashAlgorithm.Sha1;
			return CryptoAlgorithm.RC4x40;
		case 2:
			if (!encryptDictionary.Contains(StringTable5.Lookup(-844915297)))
			{
				keyLength = 40;
			}
			else
			{
				INumericValue lengthValue = encryptDictionary.Get(StringTable5.Lookup(-844915297)).__n7cd3014c58b48086f2484ecf();
				keyLength = lengthValue.GetInt();
				// An explicit length must be a multiple of 8 from 40 to 128, so 56 passes while 60
				// or 136 fail; any accepted length still selects RC4x128.
				if (keyLength < 40 || keyLength > 128 || keyLength % 8 != 0)
				{
					throw new NotSupportedException(StringTable5.Lookup(-844349640));
				}
			}
			hashAlgorithm = DigestHashAlgorithm.Sha1;
			return CryptoAlgorithm.RC4x128;
		case 4:
		case 5:
		{
			// Versions 4 and 5 read the cipher from a nested filter dictionary, and each missing
			// level raises its own PdfException.
			if (!encryptDictionary.Contains(StringTable5.Lookup(-844202184)))
			{
				throw new PdfException(StringTable5.Lookup(-844349480));
			}
			INamedNodeCollection filter = encryptDictionary.Get(StringTable5.Lookup(-844202184)).__n60ce7a6f460d0f6727ed136b();
			if (!filter.Contains(StringTable5.Lookup(-844351733)))
			{
				throw new PdfException(StringTable5.Lookup(-844349443));
			}
			filter = filter.Get(StringTable5.Lookup(-844351733)).__n60ce7a6f460d0f6727ed136b();
			if (!filter.Contains(StringTable5.Lookup(-844351703)))
			{
				throw new PdfException(StringTable5.Lookup(-844351420));
			}
			CryptoAlgorithm algorithm;
			// The method name is compared with three string-table entries that map to 128-bit RC4,
			// 128-bit AES, or 256-bit AES with SHA-256; anything else throws.
			if (filter.Get(StringTable5.Lookup(-844351703)).__n487f7410cdcd3a7db89440b4().GetText() == StringTable5.Lookup(-844351710))
			{
				keyLength = 128;
				hashAlgorithm = DigestHashAlgorithm.Sha1;
				algorithm = CryptoAlgorithm.RC4x128;
			}
			else if (filter.Get(StringTable5.Lookup(-844351703)).__n487f7410cdcd3a7db89440b4().GetText() == StringTable5.Lookup(-844351681))
			{
				keyLength = 128;
				hashAlgorithm = DigestHashAlgorithm.Sha1;
				algorithm = CryptoAlgorithm.AESx128;
			}
			else if (filter.Get(StringTable5.Lookup(-844351703)).__n487f7410cdcd3a7db89440b4().GetText() == StringTable5.Lookup(-844349754))
			{
				keyLength = 256;
				hashAlgorithm = DigestHashAlgorithm.Sha256;
				algorithm = CryptoAlgorithm.AESx256;
			}
			else
			{
				throw new PdfException(StringTable5.Lookup(-844351366));
			}
			// encryptMetadata stays true unless the filter holds this boolean entry.
			if (filter.Contains(StringTable5.Lookup(-844351528)))
			{
				IToggleable2 metadataFlag = filter.Get(StringTable5.Lookup(-844351528)).__nc8633dfa686e11c4e7147a13();
				encryptMetadata = metadataFlag.IsEnabled();
			}
			return algorithm;
		}
		case 3:
		// Version 3 and any unlisted version are rejected.
		default:
			throw new PdfException(StringTable5.Lookup(-844349680));
		}
	}

	private static IItemList3 GetRecipients(INamedNodeCollection encryptDictionary)
	{
		// The recipient list is taken from the top-level dictionary first, then from inside the
		// nested filter; the result is null when neither holds it.
		if (encryptDictionary.Contains(StringTable5.Lookup(-844349722)))
		{
			return encryptDictionary.Get(StringTable5.Lookup(-844349722)).__n11a3872c28fcfe6b207b95d2();
		}
		if (!encryptDictionary.Contains(StringTable5.Lookup(-844202184)))
		{
			return null;
		}
		INamedNodeCollection filters = encryptDictionary.Get(StringTable5.Lookup(-844202184)).__n60ce7a6f460d0f6727ed136b();
		if (!filters.Contains(StringTable5.Lookup(-844351733)))
		{
			return null;
		}
		INamedNodeCollection filter = filters.Get(StringTable5.Lookup(-844351733)).__n60ce7a6f460d0f6727ed136b();
		if (filter.Contains(StringTable5.Lookup(-844349722)))
		{
			return filter.Get(StringTable5.Lookup(-844349722)).__n11a3872c28fcfe6b207b95d2();
		}
		return null;
	}

	private byte[] ComputeEncryptionKey(INamedNodeCollection encryptDictionary, CertificateEncryptionOptions options, bool encryptMetadata, DigestHashAlgorithm hashAlgorithm)
	{
		IItemList3 recipients = PdfEncryptionHandler.GetRecipients(encryptDictionary);
		byte[] seed = PdfEncryptionHandler.FindSeed(options, recipients);
		// A missing recipient list and a missing serial match both arrive here as null.
		if (seed == null)
		{
			throw new PdfException("No recipient in the document matches the certificate.");
		}
		int permissions = PdfEncryptionHandler.ReadPermissions(seed);
		this.btnl().aknf(permissions);
		return this.DeriveKey(encryptMetadata, hashAlgorithm, seed, recipients);
	}

	private static int ReadPermissions(byte[] seed)
	{
		int length = seed.Length;
		if (length < 4)
		{
			throw new ArgumentException(StringTable5.Lookup(-844351454));
		}
		// Permissions are the seed's last four bytes read big-endian; for example FF FF F0 C4
		// gives -3900.
		return (int)seed[length - 4] << 24 | (int)seed[length - 3] << 16 | (int)seed[length - 2] << 8 | (int)seed[length - 1];
	}

	private static byte[] FindSeed(CertificateEncryptionOptions options, IItemList3 recipients)
	{
		if (recipients == null)
		{
			return null;
		}
		foreach (PdfObject recipientObject in recipients)
		{
			// Each recipient is parsed as ASN.1 content info whose first element must equal a
			// fixed identifier; a mismatch throws for the whole lookup instead of moving on to the
			// next recipient.
			Asn1Node contentInfo = new Asn1Node(MathHelper.apbu(recipientObject.__n2bc0fb4f47299868cbbc5282().__n239081240f4a52041fe794af()));
			if (contentInfo[0].ebgj() != StringTable5.Lookup(-844349788))
			{
				throw new PdfException(StringTable5.Lookup(-844351429));
			}
			jtm envelopedData = new jtm(contentInfo[StringTable5.Lookup(-844351263)]);
			ipg recipient;
			// The first entry holding a matching recipient wins, and later entries are not
			// examined.
			if (PdfEncryptionHandler.FindRecipient(envelopedData, options, out recipient))
			{
				byte[] result = PdfEncryptionHandler.DecryptSeed(options.hixc(), recipient, envelopedData.ckoi);
				return result;
			}
		}
		return null;
	}

	private static bool FindRecipient(jtm envelopedData, CertificateEncryptionOptions options, out ipg recipient)
	{
		recipient = null;
		// Candidates are matched only by serial number, and the first match is returned.
		foreach (ipg candidate in envelopedData.ckoh)
		{
			if (PdfEncryptionHandler.SerialMatches(candidate.celw.aunk, options.hixa()))
			{
				recipient = candidate;
				return true;
			}
		}
		return false;
	}

	private static byte[] DecryptSeed(AsymmetricAlgorithm privateKey, ipg recipient, goz encryptedContent)
	{
		// The key-transport algorithm must agree with the private key type, but only
		// RSACryptoServiceProvider keys go on to decrypt; DSA or ECDsa keys that pass this check
		// end in NotSupportedException.
		if (!PdfEncryptionHandler.IsKeyAlgorithmSupported(recipient.celx.ahya(), privateKey))
		{
			throw new PdfException(StringTable5.Lookup(-844351242));
		}
		byte[] contentKey;
		if (privateKey is RSACryptoServiceProvider)
		{
			// Passing false selects PKCS#1 v1.5 padding rather than OAEP.
			contentKey = ((RSACryptoServiceProvider)privateKey).Decrypt(recipient.cely, false);
		}
		else
		{
			throw new NotSupportedException(StringTable5.Lookup(-844351314));
		}
		string text = encryptedContent.bttn.ahya();
		// Three identifiers select AES through AesCbcHelper, passing element 1 of the algorithm
		// identifier; one identifier selects RC4; any other throws.
		if (text == StringTable5.Lookup(-844349570) || text == StringTable5.Lookup(-844351148) || text == StringTable5.Lookup(-844351113))
		{
			return AesCbcHelper.DecryptWithMode(encryptedContent.btto, encryptedContent.bttn[1].ebfw(), contentKey, true);
		}
		if (text == StringTable5.Lookup(-844351223))
		{
			return Rc4Cipher.Decrypt(encryptedContent.btto, contentKey);
		}
		throw new PdfException(StringTable5.Lookup(-844349680));
	}

	private static bool IsKeyAlgorithmSupported(string algorithmId, AsymmetricAlgorithm key)
	{
		if (algorithmId == StringTable5.Lookup(-844351200) && key is RSA)
		{
			return true;
		}
		if (algorithmId == StringTable5.Lookup(-844351035) && key is DSA)
		{
			return true;
		}
		return algorithmId == StringTable5.Lookup(-844351011) && key is ECDsa;
	}

	private static bool SerialMatches(int serial, X509Certificate2 certificate)
	{
		// GetSerialNumber returns the bytes least significant first. A short serial is zero-padded
		// to four bytes and only the first four are compared, so bytes 01 02 become 01 02 00 00,
		// which reads as 513 on a little-endian machine.
		byte[] array = certificate.GetSerialNumber();
		if (array.Length < 4)
		{
			Array.Resize<byte>(ref array, 4);
		}
		return BitConverter.ToInt32(array, 0) == serial;
	}
}
