/*
 * Sets up the key, hash algorithm and cipher for certificate-based PDF security. When certificates
 * are configured, Process takes the secret and algorithm straight from the options. Otherwise it
 * reads the encryption dictionary: ReadAlgorithm picks cipher, key length and digest,
 * GetRecipients finds the recipient list, and FindSeed decrypts the first entry matching the
 * configured certificate. ReadPermissions reads that seed's last four bytes, and DeriveKey's
 * result is cut to the key length.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

internal sealed partial class PdfEncryptionHandler : ContentProcessor2 {
	internal static readonly byte[] DefaultBytes;
	
	public override void Process() {
		if(GetSecurityContext().GetCertificateOptions().GetCertificates() != null) {
			InitializeForEncryption();
			return;
		}
		InitializeForDecryption();
	}
	
	private void InitializeForDecryption() {
		INamedValueMap entries = GetSecurityContext().GetEncryptionDictionary().GetEntries();
		DraneZo.Security.CertificateEncryptionOptions options = GetSecurityContext().GetCertificateOptions();
		int keyLength;
		bool encryptMetadata;
		DraneZo.DigestHashAlgorithm digest;
		GetSecurityContext().SetAlgorithm(ReadAlgorithm(entries, out keyLength, out encryptMetadata, out digest));
		byte[] seed = ComputeKey(entries, options, encryptMetadata, digest);
		// Key length is in bits and is a multiple of 8 on every path that returns, so 128 gives a
		// 16-byte key copied from the start of the derived bytes.
		SetKey(new byte[keyLength / 8]);
		Array.Copy(seed, 0, GetKey(), 0, GetKey().Length);
		SetHashAlgorithm(DigestAlgorithms.CreateDefaultHashAlgorithm());
	}
	
	private void InitializeForEncryption() {
		SetKey(GetSecurityContext().GetCertificateOptions().GetSecret());
		SetHashAlgorithm(DigestAlgorithms.CreateDefaultHashAlgorithm());
		GetSecurityContext().SetAlgorithm(GetSecurityContext().GetCertificateOptions().GetAlgorithm());
	}
	
	private DraneZo.CryptoAlgorithm ReadAlgorithm(INamedValueMap entries, out int keyLength, out bool encryptMetadata, out DraneZo.DigestHashAlgorithm digest) {
		// The integer entry checked here selects the scheme; without it nothing else is read.
		if(!entries.ContainsKey(StringDecoder2.GetString(1580565914))) {
			throw new NotSupportedException(StringDecoder2.GetString(1581121216));
		}
		// These defaults hold wherever a case does not override them; only cases 4 and 5 can turn
		// encryptMetadata off.
		keyLength = 0;
		encryptMetadata = true;
		digest = DraneZo.DigestHashAlgorithm.Sha1;
		DraneZo.CryptoAlgorithm algorithm;

		switch(entries.GetChild(StringDecoder2.GetString(1580565914)).GetSm().IntValue()) {
		case 1: {
			encryptMetadata = true;
			algorithm = DraneZo.CryptoAlgorithm.RC4x40;
			keyLength = 40;
			digest = DraneZo.DigestHashAlgorithm.Sha1;
			break;
		}
		case 2: {
			if(!entries.ContainsKey(StringDecoder2.GetString(1580350018))) {
				keyLength = 40;
			} else {
				// An explicit length must lie in 40..128 and be whole bytes, so 128 passes while
				// 100 or 136 throw.
				INumericValue length = entries.GetChild(StringDecoder2.GetString(1580350018)).GetSm();
				keyLength = length.IntValue();
				if(keyLength < 40 || keyLength > 128 || keyLength % 8 != 0) {
					throw new NotSupportedException(StringDecoder2.GetString(1581120322));
				}	
			}
			algorithm = DraneZo.CryptoAlgorithm.RC4x128;
			digest = DraneZo.DigestHashAlgorithm.Sha1;
			break;
		}
		// Cases 4 and 5 read a two-level nested dictionary, and any missing level or method name
		// throws. The method name picks RC4 or AES at 128 bits with SHA-1, or AES at 256 bits with
		// SHA-256, and an optional flag can override encryptMetadata.
		case 4:
		case 5: {
			if(!entries.ContainsKey(StringDecoder2.GetString(1581196360))) {
				throw new DraneZo.PdfException(StringDecoder2.GetString(1581120354));
			}
			INamedValueMap filter = entries.GetChild(StringDecoder2.GetString(1581196360)).GetDictionary();

			if(!filter.ContainsKey(StringDecoder2.GetString(1581121304))) {
				throw new DraneZo.PdfException(StringDecoder2.GetString(1581120263));
			}
			filter = filter.GetChild(StringDecoder2.GetString(1581121304)).GetDictionary();
			
			if(!filter.ContainsKey(StringDecoder2.GetString(1581121338))) {
				throw new DraneZo.PdfException(StringDecoder2.GetString(1581120478));
			}
			if(filter.GetChild(StringDecoder2.GetString(1581121338)).GetYuv().GetText() == StringDecoder2.GetString(1581121315)) {
				algorithm = DraneZo.CryptoAlgorithm.RC4x128;
				keyLength = 128;
				digest = DraneZo.DigestHashAlgorithm.Sha1;
			} else if(filter.GetChild(StringDecoder2.GetString(1581121338)).GetYuv().GetText() == StringDecoder2.GetString(1581121484)) {
				algorithm = DraneZo.CryptoAlgorithm.AESx128;
				keyLength = 128;
				digest = DraneZo.DigestHashAlgorithm.Sha1;
			} else if(filter.GetChild(StringDecoder2.GetString(1581121338)).GetYuv().GetText() == StringDecoder2.GetString(1581119580)) {
				algorithm = DraneZo.CryptoAlgorithm.AESx256;
				keyLength = 256;
				digest = DraneZo.DigestHashAlgorithm.Sha256;
			} else {
				throw new DraneZo.PdfException(StringDecoder2.GetString(1581120384));
			}
			if(filter.ContainsKey(StringDecoder2.GetString(1581121509))) {
				IFlagValue flag = filter.GetChild(StringDecoder2.GetString(1581121509)).GetFwk();
				encryptMetadata = flag.GetFlag();
			}
			break;
		}
		// Case 3 and any unknown value raise the same exception.
		case 3: {
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581119658));
		}
		default: {
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581119658));
		}}
		return algorithm;
	}
	
	private static IMutableNodeList GetRecipients(INamedValueMap entries) {
		// Looks at the top level first, then in the same nested dictionary ReadAlgorithm uses for
		// cases 4 and 5; null means neither place has the entry.
		if(entries.ContainsKey(StringDecoder2.GetString(1581119612))) {
			return entries.GetChild(StringDecoder2.GetString(1581119612)).GetSdl();
		}

		if(!entries.ContainsKey(StringDecoder2.GetString(1581196360))) {
			return null;
		}
		INamedValueMap filters = entries.GetChild(StringDecoder2.GetString(1581196360)).GetDictionary();
		if(!filters.ContainsKey(StringDecoder2.GetString(1581121304))) {
			return null;
		}
		INamedValueMap filter = filters.GetChild(StringDecoder2.GetString(1581121304)).GetDictionary();
		if(filter.ContainsKey(StringDecoder2.GetString(1581119612))) {
			return filter.GetChild(StringDecoder2.GetString(1581119612)).GetSdl();
		}
		return null;
	}
	
	private byte[] ComputeKey(INamedValueMap entries, DraneZo.Security.CertificateEncryptionOptions options, bool encryptMetadata, DraneZo.DigestHashAlgorithm digest) {
		IMutableNodeList recipients = GetRecipients(entries);
		if(recipients == null) {
			throw new DraneZo.PdfException("The encryption dictionary has no recipients.");
		}
		byte[] seed = FindSeed(options, recipients);
		if(seed == null) {
			throw new DraneZo.PdfException("No recipient matches the configured certificate.");
		}
		// Permissions are stored on the security context before the key is derived, so they are
		// set even if derivation later fails.
		int permissions = ReadPermissions(seed);
		GetSecurityContext().SetPermissions(permissions);
		return DeriveKey(encryptMetadata, digest, seed, recipients);
	}
	
	private static int ReadPermissions(byte[] seed) {
		int length = seed.Length;
		if(length < 4) {
			throw new ArgumentException(StringDecoder2.GetString(1581120440));
		}
		// Reads the last four bytes as a big-endian int, so a seed ending FF FF FF FC yields -4
		// because the top byte sets the sign bit.
		return (seed[length - 4] << 24) | (seed[length - 3] << 16) | (seed[length - 2] << 8) | seed[length - 1];
	}
	
	private static byte[] FindSeed(DraneZo.Security.CertificateEncryptionOptions options, IMutableNodeList recipients) {
		foreach (IStreamObject recipient in recipients) {
			// Each recipient string is turned into bytes and parsed as an ASN.1 element whose
			// first child must carry one fixed object identifier; a mismatch throws rather than
			// moving on to the next recipient.
			AsnElement envelope = new AsnElement(PdfUtility.ToByteArray(recipient.GetEpg().GetText()));
			if(envelope[0].DecodeObjectIdentifier() != StringDecoder2.GetString(1581119550)) {
				throw new DraneZo.PdfException(StringDecoder2.GetString(1581120065));
			}
			SelectorGroup group = new SelectorGroup(envelope[StringDecoder2.GetString(1581120123)]);
			FontRecord info;
			// Envelopes without a selector for this certificate are skipped; the first match is
			// decrypted and returned, and null lets ComputeKey report that no recipient matched.
			if(!FindRecipient(group, options, out info)) {
				continue;
			}
			byte[] seed = DecryptSeed(options.GetPrivateKey(), info, group.body);
			return seed;
		}
		return null;
	}
	
	private static bool FindRecipient(SelectorGroup group, DraneZo.Security.CertificateEncryptionOptions options, out FontRecord recipient) {
		recipient = null;
		foreach (FontRecord candidate in group.selectors) {
			if(SerialMatches(candidate.metrics.SerialNumber, options.GetPublicCertificate())) {
				recipient = candidate;
				return true;
			}
		}
		return false;
	}
	
	private static byte[] DecryptSeed(AsymmetricAlgorithm privateKey, FontRecord recipient, ResourceEntry6 content) {
		// The recipient's key algorithm must fit the private key type, but only RSA is then
		// decrypted, so a DSA or ECDsa key that passes this check still ends in
		// NotSupportedException.
		if(!IsKeyCompatible(recipient.outline.GetAlgorithmId(), privateKey)) {
			throw new DraneZo.PdfException(StringDecoder2.GetString(1581120012));
		}
		byte[] contentKey;
		if(privateKey is RSA) {
			contentKey = ((RSA)privateKey).Decrypt(recipient.data, RSAEncryptionPadding.Pkcs1);
		} else {
			throw new NotSupportedException(StringDecoder2.GetString(1581120052));
		}
		string algorithmId = content.Info.GetAlgorithmId();
        // Three algorithm ids select AES decryption with the second element of the content
        // algorithm info as extra input, and one id selects RC4; anything else throws.
        if (algorithmId == StringDecoder2.GetString(1581119620) || algorithmId == StringDecoder2.GetString(1581120238) || algorithmId == StringDecoder2.GetString(1581120141))
        {
            return AesEncryptionHelper.Decrypt(content.Payload, content.Info[1].EncodeContent(), contentKey, true);
        }

        if (algorithmId == StringDecoder2.GetString(1581120147))
        {
            return Rc4Cipher3.Rc4Apply(content.Payload, contentKey);
        }

        throw new DraneZo.PdfException(StringDecoder2.GetString(1581119658));
	}
	
	private static bool IsKeyCompatible(string algorithmId, AsymmetricAlgorithm key) {
        // Pairs each of three algorithm ids with one key type; any other pairing returns false.
        if (    algorithmId == StringDecoder2.GetString(1581120186)
            && key is RSA)
        {
            return true;
        }

        if (    algorithmId == StringDecoder2.GetString(1581106527)
            && key is DSA)
        {
            return true;
        }

        if (    algorithmId == StringDecoder2.GetString(1581106535)
            && key is ECDsa)
        {
            return true;
        }

        return false;
	}
	
	private static bool SerialMatches(int serialNumber, X509Certificate2 certificate) {
		// GetSerialNumber returns bytes least-significant first. Short serials are padded with
		// zero bytes and only the first four are read, so {01, 02} becomes {01, 02, 00, 00}, which
		// is 513 on a little-endian machine; longer serials compare only their first four bytes.
		byte[] serial = certificate.GetSerialNumber();
		if(serial.Length < 4) {
			Array.Resize(ref serial, 4);
		}
		return BitConverter.ToInt32(serial, 0) == serialNumber;
	}
}
