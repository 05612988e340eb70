/*
 * Builds password-based key material for revision 5. The constructor draws 32 random bytes into
 * ctob; ComputeKeys derives salted hashes of the user and owner passwords, passes ctob to
 * AesEncryptionHelper.Encrypt with digests derived from them, and writes the results and an
 * encrypted 16-byte block into the given dictionary. The other override adds fixed numeric entries
 * and a nested filter dictionary. ComputeKeys must keep its order: the user hash ctof feeds the
 * user key, the owner hash and the owner key, and the owner hash ctod feeds the owner key.
 */
using System.Security.Cryptography;

internal class PasswordEncryptor : iwy
{
	internal PasswordEncryptor(SecuritySettings document) : base(document)
	{
		// ctob is made once per instance, and ComputeUserKey, ComputeOwnerKey and BuildPermissions
		// all use it.
		var rng = new RNGCryptoServiceProvider();
		ctob = new byte[32];
		rng.GetBytes(ctob);
	}

	protected override int GetRevision() => 5;

	protected override void __nedc9773d8bee8c6d3c8609ed(INamedValueMap dictionary)
	{
		dictionary.SetChild(StringDecoder2.GetString(1580565914), new NumericValue4(5.0));
		dictionary.SetChild(StringDecoder2.GetString(1580350018), new NumericValue4(256.0));
		dictionary.SetChild(StringDecoder2.GetString(1581119503), new PathReference(StringDecoder2.GetString(1581106477)));
		dictionary.SetChild(StringDecoder2.GetString(1581119488), new PathReference(StringDecoder2.GetString(1581106477)));

		// The filter dictionary is stored in a second dictionary under the same name that the two
		// PathReference entries above point to.
		DictionaryNode cryptFilter = new DictionaryNode(ctny.Permissions());
		cryptFilter.SetChild(StringDecoder2.GetString(1581106447), new PathReference(StringDecoder2.GetString(1581106463)));
		cryptFilter.SetChild(StringDecoder2.GetString(1581121338), new PathReference(StringDecoder2.GetString(1581119580)));
		cryptFilter.SetChild(StringDecoder2.GetString(1580350018), new NumericValue4(32.0));

		DictionaryNode cryptFilters = new DictionaryNode(ctny.Permissions());
		cryptFilters.SetChild(StringDecoder2.GetString(1581106477), cryptFilter);
		dictionary.SetChild(StringDecoder2.GetString(1581196360), cryptFilters);
	}

	protected override void ComputeKeys(string userString, string ownerString, INamedValueMap dictionary)
	{
		// Passwords are cut to their first 127 characters before hashing. The encoded user
		// password is then cut to 127 bytes, as the reader does.
		if (userString.Length > 127)
		{
			userString = userString.Substring(0, 127);
		}
		byte[] userBytes = PdfUtility.ToByteArray(userString, true);
		if (userBytes.Length > 127)
		{
			System.Array.Resize(ref userBytes, 127);
		}

		ctof = ComputeUserHash(userBytes);
		ctoe = ComputeUserKey(userBytes);

		dictionary.SetChild(StringDecoder2.GetString(1581106465), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(ctoe), ctny.Permissions()));

		if (ownerString.Length > 127)
		{
			ownerString = ownerString.Substring(0, 127);
		}

		ctod = ComputeOwnerHash(PdfUtility.ToByteArray(ownerString, true));
		ctoc = ComputeOwnerKey(ownerString);

		dictionary.SetChild(StringDecoder2.GetString(1580564738), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(ctoc), ctny.Permissions()));

		var perms = BuildPermissions();
		dictionary.SetChild(StringDecoder2.GetString(1581182821), PdfObjectFactory.CreateStringObjectFromText(PdfUtility.BytesToLatin1String(perms), ctny.Permissions()));
	}

	protected byte[] BuildPermissions()
	{
		byte[] bytes = new byte[16];
		{
			// Bytes 0 to 3 hold ctny.KeyLength() low byte first; for example, 256 gives 00 01 00
			// 00.
			bytes[0] = (byte)ctny.KeyLength();
			bytes[1] = (byte)(ctny.KeyLength() >> 8);
			bytes[2] = (byte)(ctny.KeyLength() >> 16);
			bytes[3] = (byte)(ctny.KeyLength() >> 24);
			bytes[4] = 255;
			bytes[5] = 255;
			bytes[6] = 255;
			bytes[7] = 255;
			bytes[8] = (byte)(ctoa ? 84 : 70); //true ? 'T' : 'F'
			bytes[9] = (byte)'a';
			bytes[10] = (byte)'d';
			bytes[11] = (byte)'b';
			// The last four bytes come from SecureStrings.NextInt, so the block differs on each
			// call.
			bytes[12] = (byte)SecureStrings.NextInt(0, 255);
			bytes[13] = (byte)SecureStrings.NextInt(0, 255);
			bytes[14] = (byte)SecureStrings.NextInt(0, 255);
			bytes[15] = (byte)SecureStrings.NextInt(0, 255);
		}

		// The block is passed with ctob to AesEncryptionHelper.Encrypt in CBC mode with a null
		// second argument.
		return AesEncryptionHelper.Encrypt(bytes, null, ctob, false, CipherMode.CBC);
	}

	/// <summary>
	/// Returns 48 bytes: the first 32 bytes of the digest of the password bytes followed by 8 salt
	/// bytes, then all 16 random salt bytes. Bytes 32 to 39 are the hashed salt, and bytes 40 to 47
	/// are the other 8, which ComputeUserKey reads.
	/// </summary>
	private byte[] ComputeUserHash(byte[] userKeys)
	{
		byte[] hashVal = new byte[48];

		hashAlgorithm.Initialize();

		byte[] valSalt = new byte[16];

		var rng = new RNGCryptoServiceProvider();
		rng.GetBytes(valSalt);

		byte[] hash = new byte[userKeys.Length + 8];

		System.Array.Copy(userKeys, 0, hash, 0, userKeys.Length);
		System.Array.Copy(valSalt, 0, hash, userKeys.Length, 8);

		hash = hashAlgorithm.ComputeHash(hash);


		System.Array.Copy(hash, 0, hashVal, 0, 32);
		System.Array.Copy(valSalt, 0, hashVal, 32, 16);

		return hashVal;
	}

	private byte[] ComputeOwnerHash(byte[] userKeys)
	{
		hashAlgorithm.Initialize();

		byte[] hashVal = new byte[48];

		byte[] ownerKeySalt = new byte[16];

		var rng = new RNGCryptoServiceProvider();
		rng.GetBytes(ownerKeySalt);

		// The input is the password bytes, 8 salt bytes and the full 48-byte user hash; a 10-byte
		// password gives 10 + 8 + 48 = 66 bytes.
		byte[] hash = new byte[userKeys.Length + 8 + 48];

		System.Array.Copy(userKeys, 0, hash, 0, userKeys.Length);
		System.Array.Copy(ownerKeySalt, 0, hash, userKeys.Length, 8);
		System.Array.Copy(ctof, 0, hash, userKeys.Length + 8, 48);

		hash = hashAlgorithm.ComputeHash(hash);

		System.Array.Copy(hash, 0, hashVal, 0, 32);
		System.Array.Copy(ownerKeySalt, 0, hashVal, 32, 16);

		return hashVal;
	}

	private byte[] ComputeUserKey(byte[] userKeys)
	{
		byte[] hash = new byte[userKeys.Length + 8];
		System.Array.Copy(userKeys, 0, hash, 0, userKeys.Length);
		// Bytes 40 to 47 of ctof, the salt half that is not hashed in ComputeUserHash, are
		// appended to the password bytes.
		System.Array.Copy(ctof, 40, hash, userKeys.Length, 8);

		hash = hashAlgorithm.ComputeHash(hash);

		// The digest and ctob go to AesEncryptionHelper.Encrypt, and ComputeKeys stores the result
		// as ctoe.
		hash = AesEncryptionHelper.Encrypt(ctob, null, hash, false);

		return hash;
	}

	private byte[] ComputeOwnerKey(byte[] ownerKeys)
	{
		byte[] hash = new byte[ownerKeys.Length + 8 + 48];
		System.Array.Copy(ownerKeys, 0, hash, 0, ownerKeys.Length);

		// The layout matches the owner-hash input, but it uses bytes 40 to 47 of ctod instead of
		// the salt hashed there.
		System.Array.Copy(ctod, 40, hash, ownerKeys.Length, 8);

		System.Array.Copy(ctof, 0, hash, ownerKeys.Length + 8, ctof.Length);


		hashAlgorithm.Initialize();
		hash = hashAlgorithm.ComputeHash(hash);

		return AesEncryptionHelper.Encrypt(ctob, null, hash, false);
	}

	private byte[] ComputeOwnerKey(string ownerString)
	{

		// Encodes the owner string the same way ComputeKeys does for ComputeOwnerHash.
		return ComputeOwnerKey(PdfUtility.ToByteArray(ownerString, true));
	}
}
