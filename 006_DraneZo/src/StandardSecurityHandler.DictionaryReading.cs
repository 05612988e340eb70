/*
 * Reads and writes the password-based encryption dictionary, and derives the key and the password
 * checks for revisions 2 through 6. ReadEncryptionDictionary loads the stored values and the
 * revision into handler state and chooses the algorithm. For revisions 2–4 it then checks the
 * context password and derives the key; for revisions 5–6 it recovers the file key by AES
 * decryption. BuildEncryptionDictionary goes the other way: it settles the permissions and
 * revision from the chosen algorithm, computes the owner and user values, and adds them with the
 * entries each revision needs. Both paths share state on the handler and its EncryptionContext.
 * The compute helpers rely on the hash provider, revision, user value and file key having been set
 * beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using DraneZo;

internal sealed partial class StandardSecurityHandler : SecurityHandlerBase
{
	/// <summary>
	/// No real algorithm equals this sentinel. When the context holds any other value, reading
	/// skips the dictionary and only installs a hash provider.
	/// </summary>
	private const CryptoAlgorithm UndefinedAlgorithm = (CryptoAlgorithm)(-1);

	/// <summary>
	/// Filler that PadPassword appends and that ComputeUserValue encrypts or hashes directly.
	/// PadPassword indexes it up to position 31, so it must hold at least 32 bytes.
	/// </summary>
	private readonly byte[] padding;

	/// <summary>
	/// Fills handler state from the document's dictionary and ends with the key set. It throws
	/// NotSupportedException for an unsupported revision or entry, and InvalidPasswordException
	/// when the password passes neither the user check nor the owner check.
	/// </summary>
	public override void ReadEncryptionDictionary()
	{
		// If an algorithm is already set, only the hash provider is restored so the key helpers
		// work. Nothing is reread or verified again.
		if (GetContext().GetAlgorithm() != UndefinedAlgorithm)
		{
			CryptoAlgorithm algorithm = GetContext().GetAlgorithm();
			if (algorithm == CryptoAlgorithm.RC4x40 || algorithm == CryptoAlgorithm.RC4x128 || algorithm == CryptoAlgorithm.AESx128)
			{
				SetHashAlgorithm(DefaultFactory.Create());
				return;
			}
			if (algorithm == CryptoAlgorithm.AESx256)
			{
				SetHashAlgorithm(Sha256Provider.Create());
			}
			// Any other preset algorithm leaves the hash provider as it was.
			return;
		}
		// The stored user and owner values are read before the revision branch because every later
		// check compares against them.
		IStyleMap encryption = GetContext().GetDocument().GetEncryptionDictionary();
		string value = encryption.GetValue(StringTable.GetString(391390045)).GetChildren().GetText();
		SetUserValue(ByteConverter.GetBytes(value));
		value = encryption.GetValue(StringTable.GetString(391390013)).GetChildren().GetText();
		SetOwnerValue(ByteConverter.GetBytes(value));
		IDomElement entry = encryption.GetValue(StringTable.GetString(391555460));
		// The revision entry must pass IsHighlighted before it is read as a number; otherwise the
		// dictionary is rejected.
		if (!entry.IsHighlighted())
		{
			throw new NotSupportedException();
		}
		SetRevision((byte)entry.GetDocument().ToInt32());
		if (GetRevision() < 2 || GetRevision() > 6)
		{
			throw new NotSupportedException();
		}
		byte revision = GetRevision();
		switch (revision)
		{
		case 2:
			GetContext().SetAlgorithm(CryptoAlgorithm.RC4x40);
			break;
		case 3:
		{
			// When the length entry is absent, revision 3 defaults to a key length of 40.
			int keyLength = 40;
			if (encryption.ContainsKey(StringTable.GetString(391353055)))
			{
				entry = encryption.GetValue(StringTable.GetString(391353055));
				if (!entry.IsHighlighted())
				{
					throw new NotSupportedException();
				}
				keyLength = entry.GetDocument().ToInt32();
			}
			// A length of 40 or 128 selects the matching RC4 algorithm. Any other length still
			// selects RC4x128 but keeps the number: 96 gives RC4x128 plus SetKeyLength(96).
			switch (keyLength)
			{
			case 40:
				GetContext().SetAlgorithm(CryptoAlgorithm.RC4x40);
				break;
			case 128:
				GetContext().SetAlgorithm(CryptoAlgorithm.RC4x128);
				break;
			default:
				GetContext().SetAlgorithm(CryptoAlgorithm.RC4x128);
				SetKeyLength(keyLength);
				break;
			}
			break;
		}
		case 4:
		{
			// Revision 4 reads its method from a dictionary nested two levels deep. A missing
			// level raises NotSupportedException instead of falling back to a default.
			IStyleMap filters = encryption.GetValue(StringTable.GetString(392056071)).GetClassList();
			if (filters == null)
			{
				throw new NotSupportedException();
			}
			filters = filters.GetValue(StringTable.GetString(391911257)).GetClassList();
			if (filters == null)
			{
				throw new NotSupportedException();
			}
			// The method name, compared as a string, chooses between RC4x128 and AESx128. Any
			// other name is unsupported.
			if (StringTable.GetString(391909928) == filters.GetValue(StringTable.GetString(391909921)).ToString())
			{
				GetContext().SetAlgorithm(CryptoAlgorithm.RC4x128);
			}
			else if (StringTable.GetString(391909951) == filters.GetValue(StringTable.GetString(391909921)).ToString())
			{
				GetContext().SetAlgorithm(CryptoAlgorithm.AESx128);
			}
			else
			{
				throw new NotSupportedException(StringTable.GetString(391909963));
			}
			// The stream, string and embedded-file filter names are optional and are copied into
			// the context only when present.
			if (encryption.ContainsKey(StringTable.GetString(391909401)))
			{
				GetContext().SetStreamFilter(encryption.GetValue(StringTable.GetString(391909401)).ToString());
			}
			if (encryption.ContainsKey(StringTable.GetString(391909466)))
			{
				GetContext().SetStringFilter(encryption.GetValue(StringTable.GetString(391909466)).ToString());
			}
			if (encryption.ContainsKey(StringTable.GetString(391911253)))
			{
				GetContext().SetEmbeddedFileFilter(encryption.GetValue(StringTable.GetString(391911253)).ToString());
			}
			// Metadata encryption is switched off only when the entry exists and either IsEditable
			// holds with GetShadowRoot converting to false, or IsMultiple holds with the owner
			// node target's GetShadowRoot converting to false. Otherwise the handler's current
			// setting stays.
			IDomElement metadata = encryption.GetValue(StringTable.GetString(391909974));
			if (metadata != null && ((metadata.IsEditable() && !metadata.GetShadowRoot().ToBoolean()) || (metadata.IsMultiple() && !metadata.GetOwnerNode().GetTarget().GetShadowRoot().ToBoolean())))
			{
				SetEncryptMetadata(false);
			}
			break;
		}
		case 5:
		case 6:
			// Revisions 5 and 6 also need both encrypted file keys and the encrypted permissions
			// block, which RecoverEncryptionKey uses later.
			value = encryption.GetValue(StringTable.GetString(391911267)).GetChildren().GetText();
			SetUserEncryptedKey(ByteConverter.GetBytes(value));
			value = encryption.GetValue(StringTable.GetString(391389405)).GetChildren().GetText();
			SetOwnerEncryptedKey(ByteConverter.GetBytes(value));
			value = encryption.GetValue(StringTable.GetString(392104811)).GetChildren().GetText();
			SetPermsValue(ByteConverter.GetBytes(value));
			GetContext().SetAlgorithm(CryptoAlgorithm.AESx256);
			break;
		default:
			throw new NotSupportedException(StringTable.GetString(391909963));
		}
		revision = GetRevision();
		// The context password is first tried as the user password. If that fails, it is treated
		// as an owner password: the user password is decrypted from the owner value, replaces the
		// context password, and must then pass the user check.
		if (revision >= 2 && revision <= 4)
		{
			SetHashAlgorithm(DefaultFactory.Create());
			if (!IsUserPassword(GetContext().GetPassword()))
			{
				GetContext().SetPassword(RecoverUserPassword(GetContext().GetPassword()));
				if (!IsUserPassword(GetContext().GetPassword()))
				{
					throw new InvalidPasswordException(StringTable.GetString(391911288));
				}
			}
			// By this point the context password is always the user password, so the key is
			// derived from it whichever password the caller supplied.
			SetKey(ComputeEncryptionKey(GetContext().GetPassword()));
		}
		else if (revision == 5 || revision == 6)
		{
			// RecoverEncryptionKey accepts either password and sets the key itself; this SetKey
			// stores the same array again.
			SetHashAlgorithm(Sha256Provider.Create());
			SetKey(RecoverEncryptionKey(GetContext().GetPassword()));
		}
	}

	/// <summary>
	/// Builds a new dictionary from the context's algorithm, passwords and permission flags. For
	/// revisions 5 and 6 the order matters: the file key must exist before the encrypted keys, and
	/// the user value must exist before the owner values.
	/// </summary>
	public override IStyleMap BuildEncryptionDictionary()
	{
		IStyleMap encryption = (IStyleMap)MatrixFactory.Create(IBoundingRect.Dictionary, GetContext().GetDocument());
		encryption.Add(StringTable.GetString(391225914), new NameValue(StringTable.GetString(392042011)));
		// The permissions start from the context flags and get one constant ORed in for RC4x40 and
		// another for every other algorithm. The two lowest bits are then cleared with & -4. For
		// example, flags 15 ORed with -64 give -49, and -49 & -4 gives -52.
		GetContext().SetPermissions((int)GetContext().GetPermissionFlags());
		EncryptionContext context = GetContext();
		context.SetPermissions(context.GetPermissions() | (GetContext().GetAlgorithm() != CryptoAlgorithm.RC4x40 ? -3904 : -64));
		EncryptionContext restricted = GetContext();
		restricted.SetPermissions(restricted.GetPermissions() & -4);
		// Revision 2 is the default, so an algorithm not matched by the switch still gets a
		// revision and takes the RC4 path.
		SetRevision(2);
		switch (GetContext().GetAlgorithm())
		{
		case CryptoAlgorithm.RC4x40:
		{
			SetRevision(2);
			Permissions permissions = new Permissions(GetContext().GetPermissions());
			// RC4x40 stays at revision 2 only when all of these permissions are allowed. It moves
			// to revision 3 if any of FillForm, ExtractForAccessibility, AssembleDocument or
			// PrintHighQuality is denied, or if both members of the Print/PrintHighQuality pair or
			// the ExtractContent/ExtractForAccessibility pair are denied.
			if ((!permissions.IsAllowed(LayoutOptions2.Print) && !permissions.IsAllowed(LayoutOptions2.PrintHighQuality)) || (!permissions.IsAllowed(LayoutOptions2.ExtractContent) && !permissions.IsAllowed(LayoutOptions2.ExtractForAccessibility)) || !permissions.IsAllowed(LayoutOptions2.FillForm) || !permissions.IsAllowed(LayoutOptions2.ExtractForAccessibility) || !permissions.IsAllowed(LayoutOptions2.AssembleDocument) || !permissions.IsAllowed(LayoutOptions2.PrintHighQuality))
			{
				SetRevision(3);
			}
			break;
		}
		case CryptoAlgorithm.RC4x128:
			SetRevision(3);
			break;
		case CryptoAlgorithm.AESx128:
			SetRevision(4);
			break;
		case CryptoAlgorithm.AESx256:
		{
			// AESx256 needs a random 32-byte file key before any value is computed. The
			// encrypted-key helpers and ComputePermsValue all use GetFileKey.
			RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
			SetFileKey(new byte[32]);
			random.GetBytes(GetFileKey());
			if (GetContext().UseRevision6())
			{
				SetRevision(6);
			}
			else
			{
				SetRevision(5);
			}
			break;
		}
		}
		// A missing owner password falls back to the user password, so both values come from the
		// same secret.
		if (GetContext().GetOwnerPassword() == null)
		{
			GetContext().SetOwnerPassword(GetContext().GetUserPassword());
		}
		byte revision = GetRevision();
		if (revision >= 2 && revision <= 4)
		{
			SetOwnerValue(ComputeOwnerValue(GetContext().GetUserPassword(), GetContext().GetOwnerPassword()));
			SetUserValue(ComputeUserValue(GetContext().GetUserPassword()));
		}
		else if (revision == 5 || revision == 6)
		{
			// The password is cut to 127 characters, and the bytes from GetBytes(..., true) are
			// cut again to 127.
			string userPassword = GetContext().GetUserPassword();
			if (userPassword.Length > 127)
			{
				userPassword = userPassword.Substring(0, 127);
			}
			byte[] userPasswordBytes = ByteConverter.GetBytes(userPassword, true);
			if (userPasswordBytes.Length > 127)
			{
				Array.Resize(ref userPasswordBytes, 127);
			}
			// Revision 5 draws its salt inside ComputeUserValueR5. Revision 6 draws an 8-byte key
			// salt here; it is stored at bytes 40–47 of the user value and also used for the
			// encrypted user key, so both calls must receive the same array.
			if (GetRevision() == 5)
			{
				SetUserValue(ComputeUserValueR5(userPasswordBytes));
				SetUserEncryptedKey(ComputeUserEncryptedKey(userPasswordBytes));
			}
			else
			{
				byte[] userKeySalt = new byte[8];
				new RNGCryptoServiceProvider().GetBytes(userKeySalt);
				SetUserValue(ComputeUserValueR6(userPasswordBytes, userKeySalt));
				SetUserEncryptedKey(ComputeUserEncryptedKeyR6(userPasswordBytes, userKeySalt));
			}
			// Only the encrypted-key and permissions entries are added inside this branch. The
			// owner and user value entries are added after it, for every revision.
			encryption.Add(StringTable.GetString(391911267), MatrixFactory.Create(IBoundingRect.String, GetContext().GetDocument(), ByteConverter.GetString(GetUserEncryptedKey())));
			string ownerPassword = GetContext().GetOwnerPassword();
			if (ownerPassword.Length > 127)
			{
				ownerPassword = ownerPassword.Substring(0, 127);
			}
			// Both owner helpers read GetUserValue, so they must run after the user value is set
			// above.
			if (GetRevision() == 5)
			{
				SetOwnerValue(ComputeOwnerValueR5(ownerPassword));
				SetOwnerEncryptedKey(ComputeOwnerEncryptedKey(ownerPassword));
			}
			else
			{
				byte[] ownerKeySalt = new byte[8];
				new RNGCryptoServiceProvider().GetBytes(ownerKeySalt);
				SetOwnerValue(ComputeOwnerValueR6(ByteConverter.GetBytes(ownerPassword, true), ownerKeySalt));
				SetOwnerEncryptedKey(ComputeOwnerEncryptedKeyR6(ByteConverter.GetBytes(ownerPassword, true), ownerKeySalt, GetUserValue()));
			}
			encryption.Add(StringTable.GetString(391389405), MatrixFactory.Create(IBoundingRect.String, GetContext().GetDocument(), ByteConverter.GetString(GetOwnerEncryptedKey())));
			// The permissions block comes last because it must be encrypted with the file key
			// drawn earlier.
			byte[] perms = ComputePermsValue();
			encryption.Add(StringTable.GetString(392104811), MatrixFactory.Create(IBoundingRect.String, GetContext().GetDocument(), ByteConverter.GetString(perms)));
		}
		else
		{
			throw new SecurityException(string.Format(StringTable.GetString(391911299), GetRevision()));
		}
		encryption.Add(StringTable.GetString(391390013), MatrixFactory.Create(IBoundingRect.String, GetContext().GetDocument(), ByteConverter.GetString(GetOwnerValue())));
		encryption.Add(StringTable.GetString(391390045), MatrixFactory.Create(IBoundingRect.String, GetContext().GetDocument(), ByteConverter.GetString(GetUserValue())));
		// The permissions are written after the OR and AND adjustment above, so a negative number
		// here is expected.
		encryption.Add(StringTable.GetString(391535466), new PdfNumber((double)GetContext().GetPermissions()));
		switch (GetRevision())
		{
		// Each revision writes its own version, revision and length numbers. Revisions 4, 5 and 6
		// also write a nested filter dictionary and the stream and string filter names.
		case 2:
			encryption.Add(StringTable.GetString(391390037), new PdfNumber(1.0));
			encryption.Add(StringTable.GetString(391555460), new PdfNumber(2.0));
			encryption.Add(StringTable.GetString(391353055), new PdfNumber(40.0));
			break;
		case 3:
			encryption.Add(StringTable.GetString(391390037), new PdfNumber(2.0));
			encryption.Add(StringTable.GetString(391555460), new PdfNumber(3.0));
			// Revision 3 writes a length of 40 when it came from RC4x40 promoted at revision 2,
			// and 128 otherwise.
			encryption.Add(StringTable.GetString(391353055), new PdfNumber(GetContext().GetAlgorithm() == CryptoAlgorithm.RC4x40 ? 40.0 : 128.0));
			break;
		case 4:
		{
			PdfEmbeddedDictionary standardFilter = new PdfEmbeddedDictionary(GetContext().GetDocument());
			standardFilter.Add(StringTable.GetString(391911357), new NameValue(StringTable.GetString(391911373)));
			standardFilter.Add(StringTable.GetString(391909921), new NameValue(StringTable.GetString(391909951)));
			// The nested filter length is 16 for revision 4 and 32 for revisions 5 and 6. The
			// top-level length entry holds 128 or 256.
			standardFilter.Add(StringTable.GetString(391353055), new PdfNumber(16.0));
			PdfEmbeddedDictionary filters = new PdfEmbeddedDictionary(GetContext().GetDocument());
			filters.Add(StringTable.GetString(391911257), standardFilter);
			encryption.Add(StringTable.GetString(392056071), filters);
			encryption.Add(StringTable.GetString(391909401), new NameValue(StringTable.GetString(391911257)));
			encryption.Add(StringTable.GetString(391909466), new NameValue(StringTable.GetString(391911257)));
			encryption.Add(StringTable.GetString(391390037), new PdfNumber(4.0));
			encryption.Add(StringTable.GetString(391555460), new PdfNumber(4.0));
			encryption.Add(StringTable.GetString(391353055), new PdfNumber(128.0));
			break;
		}
		case 5:
		case 6:
		{
			if (GetRevision() == 5)
			{
				encryption.Add(StringTable.GetString(391555460), new PdfNumber(5.0));
			}
			else
			{
				encryption.Add(StringTable.GetString(391555460), new PdfNumber(6.0));
			}
			encryption.Add(StringTable.GetString(391390037), new PdfNumber(5.0));
			encryption.Add(StringTable.GetString(391353055), new PdfNumber(256.0));
			encryption.Add(StringTable.GetString(391909401), new NameValue(StringTable.GetString(391911257)));
			encryption.Add(StringTable.GetString(391909466), new NameValue(StringTable.GetString(391911257)));
			PdfEmbeddedDictionary standardFilter = new PdfEmbeddedDictionary(GetContext().GetDocument());
			standardFilter.Add(StringTable.GetString(391911357), new NameValue(StringTable.GetString(391911373)));
			standardFilter.Add(StringTable.GetString(391909921), new NameValue(StringTable.GetString(391911391)));
			standardFilter.Add(StringTable.GetString(391353055), new PdfNumber(32.0));
			PdfEmbeddedDictionary filters = new PdfEmbeddedDictionary(GetContext().GetDocument());
			filters.Add(StringTable.GetString(391911257), standardFilter);
			encryption.Add(StringTable.GetString(392056071), filters);
			break;
		}
		}
		return encryption;
	}

	/// <summary>
	/// For AESx256, this compares a freshly computed hash with the stored owner value. Otherwise it
	/// decrypts a candidate user password from the owner value and runs the user check on it.
	/// </summary>
	public override bool IsOwnerPassword(string ownerPassword)
	{
		if (GetContext().GetAlgorithm() == CryptoAlgorithm.AESx256)
		{
			return IsOwnerPasswordAes(ByteConverter.GetBytes(ownerPassword, true), GetUserValue(), GetOwnerValue(), GetUserEncryptedKey(), GetOwnerEncryptedKey());
		}
		return IsOwnerPassword(ByteConverter.GetBytes(ownerPassword, true), GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetContext().GetPermissions(), GetContext().GetDocumentId(), GetOwnerValue(), GetUserValue());
	}

	/// <summary>
	/// For AESx256, this hashes the password with the validation salt (bytes 32–39 of the user
	/// value) and compares the first 32 bytes. Other algorithms rebuild the user value from the
	/// password and compare it with the stored one.
	/// </summary>
	public override bool IsUserPassword(string userPassword)
	{
		if (GetContext().GetAlgorithm() == CryptoAlgorithm.AESx256)
		{
			byte[] passwordBytes = ByteConverter.GetBytes(userPassword, true);
			if (passwordBytes.Length > 127)
			{
				Array.Resize(ref passwordBytes, 127);
			}
			GetHashAlgorithm().Initialize();
			byte[] hash;
			// Revision 5 hashes the password and salt once with the installed provider. Revision 6
			// uses the iterated ComputeHashR6 with an empty user value.
			if (GetRevision() < 6)
			{
				hash = new byte[passwordBytes.Length + 8];
				Array.Copy(passwordBytes, 0, hash, 0, passwordBytes.Length);
				Array.Copy(GetValidationSalt(GetUserValue()), 0, hash, passwordBytes.Length, 8);
				hash = GetHashAlgorithm().ComputeHash(hash);
			}
			else
			{
				byte[] salt = new byte[8];
				Array.Copy(GetValidationSalt(GetUserValue()), salt, salt.Length);
				hash = ComputeHashR6(passwordBytes, salt, new byte[0]);
			}
			return CompareValues(GetRevision(), GetUserValue(), hash);
		}
		// The RC4 path converts with GetBytes without the flag, the same way ComputeEncryptionKey
		// does, so both see the same bytes.
		return IsUserPassword(ByteConverter.GetBytes(userPassword), GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetContext().GetPermissions(), GetContext().GetDocumentId(), GetOwnerValue(), GetUserValue());
	}

	/// <summary>
	/// AESx256 uses the salted revision-5 layout. Other algorithms use the RC4 construction with
	/// the current key length, revision, permissions and document id.
	/// </summary>
	private byte[] ComputeUserValue(string userPassword)
	{
		if (GetContext().GetAlgorithm() == CryptoAlgorithm.AESx256)
		{
			return ComputeUserValueR5(ByteConverter.GetBytes(userPassword, true));
		}
		return ComputeUserValue(ByteConverter.GetBytes(userPassword), GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetContext().GetPermissions(), GetContext().GetDocumentId(), GetOwnerValue());
	}

	private byte[] ComputeUserValueR5(string userPassword)
	{
		return ComputeUserValueR5(ByteConverter.GetBytes(userPassword, true));
	}

	private byte[] ComputeUserEncryptedKey(string userPassword)
	{
		return ComputeUserEncryptedKey(ByteConverter.GetBytes(userPassword, true));
	}

	private byte[] ComputeOwnerValue(string userPassword, string ownerPassword)
	{
		return ComputeOwnerValue(ByteConverter.GetBytes(userPassword), ByteConverter.GetBytes(ownerPassword), GetKeyLength(), GetRevision());
	}

	private byte[] ComputeOwnerValueR5(string ownerPassword)
	{
		return ComputeOwnerValueR5(ByteConverter.GetBytes(ownerPassword, true));
	}

	private byte[] ComputeEncryptionKey(string password)
	{
		byte[] passwordBytes = ByteConverter.GetBytes(password);
		return ComputeEncryptionKey(passwordBytes, GetKeyLength(), GetRevision(), GetEncryptMetadata(), GetContext().GetPermissions(), GetContext().GetDocumentId(), GetOwnerValue());
	}

	private byte[] RecoverEncryptionKey(string password)
	{
		byte[] passwordBytes = ByteConverter.GetBytes(password, true);
		return RecoverEncryptionKey(passwordBytes, GetUserValue(), GetOwnerValue(), GetUserEncryptedKey(), GetOwnerEncryptedKey(), GetPermsValue());
	}

	/// <summary>
	/// Builds a 16-byte block. Bytes 0–3 hold the permissions low byte first, so -52 becomes CC FF
	/// FF FF. Bytes 4–7 are 255, byte 8 depends on the metadata setting, bytes 9–11 are fixed
	/// markers that ValidatePermissions checks, and bytes 12–15 are random. The block is then
	/// AES-encrypted with the file key.
	/// </summary>
	private byte[] ComputePermsValue()
	{
		byte[] perms = new byte[16];
		perms[0] = (byte)GetContext().GetPermissions();
		perms[1] = (byte)(GetContext().GetPermissions() >> 8);
		perms[2] = (byte)(GetContext().GetPermissions() >> 16);
		perms[3] = (byte)(GetContext().GetPermissions() >> 24);
		perms[4] = byte.MaxValue;
		perms[5] = byte.MaxValue;
		perms[6] = byte.MaxValue;
		perms[7] = byte.MaxValue;
		perms[8] = (byte)(GetEncryptMetadata() ? 84 : 70);
		perms[9] = 97;
		perms[10] = 100;
		perms[11] = 98;
		perms[12] = (byte)RandomNumbers.Next(0, 255);
		perms[13] = (byte)RandomNumbers.Next(0, 255);
		perms[14] = (byte)RandomNumbers.Next(0, 255);
		perms[15] = (byte)RandomNumbers.Next(0, 255);
		return AesCbcCipher.Encrypt(perms, null, GetFileKey(), false, CipherMode.CBC);
	}

	/// <summary>
	/// Seeds a 64-byte key buffer with a first digest of password, salt and user value; its bytes
	/// 0–15 become the AES key and bytes 16–31 the IV. Each round AES-encrypts a stream of
	/// password, round key and user value, hashes the encrypted output, and feeds the digest back
	/// as the next key and IV. The method returns the first 32 bytes of the last digest, or 32
	/// zeros if none was produced.
	/// </summary>
	private byte[] ComputeHashR6(byte[] password, byte[] salt, byte[] userValue)
	{
		// A null password is treated as empty so the length arithmetic below works.
		if (password == null)
		{
			password = new byte[0];
		}
		int size = 32;
		byte[] input = new byte[password.Length + salt.Length + userValue.Length];
		Array.Copy(password, 0, input, 0, password.Length);
		Array.Copy(salt, 0, input, password.Length, salt.Length);
		if (userValue.Length != 0)
		{
			Array.Copy(userValue, 0, input, password.Length + salt.Length, userValue.Length);
		}
		byte[] key = new byte[64];
		Array.Copy(GetHashAlgorithm().ComputeHash(input), key, 32);
		byte[] aesKey = new byte[16];
		Array.Copy(key, aesKey, 16);
		byte[] iv = new byte[16];
		Array.Copy(key, 16, iv, 0, 16);
		byte[] hash = null;
		byte[] block = new byte[size];
		HashAlgorithm hashAlgorithm = null;
		// At least 64 rounds run, and more while the last byte of the last block plus 32 is above
		// the round number. For example, a last byte of 40 keeps the loop going until round 72.
		for (int round = 0; round < 64 || round < block[block.Length - 1] + 32; round++)
		{
			byte[] roundKey = new byte[size];
			Array.Copy(key, 0, roundKey, 0, roundKey.Length);
			byte[] encrypted = null;
			AesCipherEngine engine = new AesCipherEngine();
			engine.SetIV(iv);
			engine.SetKey(aesKey);
			MemoryStream stream = new MemoryStream();
			try
			{
				int offset = 0;
				List<byte[]> blocks = new List<byte[]>();
				for (int i = 0; i < 64; i++)
				{
					if (password.Length != 0)
					{
						stream.Write(password, 0, password.Length);
					}
					stream.Write(roundKey, 0, roundKey.Length);
					if (userValue.Length != 0)
					{
						stream.Write(userValue, 0, userValue.Length);
					}
					stream.Position = 0L;
					encrypted = engine.Encrypt(stream);
					// Only the first encryption picks the digest. The sum of its first 16 bytes
					// mod 3 chooses it: a sum of 100 gives 1, so 48 bytes and Sha512Hash2.
					if (i == 0)
					{
						int sum = 0;
						for (int j = 0; j < 16; j++)
						{
							sum += encrypted[j];
						}
						switch (sum % 3)
						{
						case 0:
							size = 32;
							hashAlgorithm = Sha256Provider.Create();
							break;
						case 1:
							size = 48;
							hashAlgorithm = Sha512Hash2.Create();
							break;
						case 2:
							size = 64;
							hashAlgorithm = Sha512Hash.NewSha512();
							break;
						}
					}
					if (hashAlgorithm != null)
					{
						// Each pass keeps only the encrypted bytes added since the previous pass,
						// so the collected blocks cover the output without overlap.
						block = new byte[encrypted.Length - offset];
						Array.Copy(encrypted, offset, block, 0, block.Length);
						offset = encrypted.Length;
						blocks.Add(block);
					}
				}
				if (hashAlgorithm != null && encrypted != null)
				{
					int position = 0;
					foreach (byte[] item in blocks)
					{
						position += hashAlgorithm.TransformBlock(item, 0, item.Length, encrypted, position);
					}
					hashAlgorithm.TransformFinalBlock(encrypted, position, encrypted.Length - position);
					hash = hashAlgorithm.Hash;
					// Copies `size` bytes into the 64-byte key buffer, so the next round key is
					// 32, 48 or 64 bytes long.
					Array.Copy(hash, 0, key, 0, size);
					Array.Copy(hash, 0, aesKey, 0, 16);
					Array.Copy(hash, 16, iv, 0, 16);
				}
			}
			finally
			{
				stream.Dispose();
			}
		}
		byte[] result = new byte[32];
		if (hash != null)
		{
			Array.Copy(hash, 0, result, 0, 32);
		}
		return result;
	}

	/// <summary>
	/// Copies up to 32 password bytes and fills the rest from the start of padding. A 5-byte
	/// password gives bytes 0–4 from itself and bytes 5–31 from padding[0..26]. Longer passwords
	/// are cut to 32 bytes.
	/// </summary>
	private byte[] PadPassword(byte[] password)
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
				padded[j] = padding[j - password.Length];
			}
		}
		return padded;
	}

	/// <summary>
	/// Returns a new array, so the key itself stays unchanged for the next pass.
	/// </summary>
	private byte[] XorBytes(byte[] data, byte value)
	{
		byte[] result = new byte[data.Length];
		for (int i = 0; i < data.Length; i++)
		{
			result[i] = (byte)(data[i] ^ value);
		}
		return result;
	}

	/// <summary>
	/// Undoes ComputeOwnerValue. Revision 2 decrypts once with the owner key. Revision 3 and above
	/// decrypts with the key XORed with 19 down to 1 and finally with the plain key, the exact
	/// reverse of the 20 encryptions. Revisions below 2 return null.
	/// </summary>
	private byte[] RecoverUserPassword(byte[] ownerPassword, int keyLength, byte revision, byte[] ownerValue)
	{
		byte[] key = ComputeOwnerKey(ownerPassword, keyLength, revision);
		byte[] result = null;
		if (revision == 2)
		{
			result = Rc4Cipher.Decrypt(ownerValue, key);
		}
		if (revision >= 3)
		{
			result = Rc4Cipher.Decrypt(ownerValue, XorBytes(key, 19));
			for (byte i = 18; i > 0; i--)
			{
				result = Rc4Cipher.Decrypt(result, XorBytes(key, i));
			}
			result = Rc4Cipher.Decrypt(result, key);
		}
		return result;
	}

	private string RecoverUserPassword(string ownerPassword)
	{
		byte[] passwordBytes = ByteConverter.GetBytes(ownerPassword, true);
		return ByteConverter.GetString(RecoverUserPassword(passwordBytes, GetKeyLength(), GetRevision(), GetOwnerValue()));
	}

	/// <summary>
	/// Succeeds exactly when the user password decrypted from the owner value passes the user
	/// check.
	/// </summary>
	private bool IsOwnerPassword(byte[] ownerPassword, int keyLength, byte revision, bool encryptMetadata, int permissions, byte[] documentId, byte[] ownerValue, byte[] userValue)
	{
		byte[] userPassword = RecoverUserPassword(ownerPassword, keyLength, revision, ownerValue);
		return IsUserPassword(userPassword, keyLength, revision, encryptMetadata, permissions, documentId, ownerValue, userValue);
	}

	/// <summary>
	/// Revisions below 3 require equal lengths and compare whole arrays. Revisions 3 and 4 compare
	/// only the first 16 bytes, and 5 and 6 the first 32, so a 48-byte stored value can match a
	/// 32-byte hash. An array shorter than the compared length throws IndexOutOfRangeException.
	/// </summary>
	private bool CompareValues(int revision, byte[] expected, byte[] actual)
	{
		if (revision < 3 && expected.Length != actual.Length)
		{
			return false;
		}
		int length = revision < 3 ? expected.Length : (revision < 5 ? 16 : 32);
		for (int i = 0; i < length; i++)
		{
			if (expected[i] != actual[i])
			{
				return false;
			}
		}
		return true;
	}

	private bool IsUserPassword(byte[] userPassword, int keyLength, byte revision, bool encryptMetadata, int permissions, byte[] documentId, byte[] ownerValue, byte[] userValue)
	{
		byte[] computed = ComputeUserValue(userPassword, keyLength, revision, encryptMetadata, permissions, documentId, ownerValue);
		return CompareValues(revision, computed, userValue);
	}

	/// <summary>
	/// Revision 2 encrypts padding with the derived key. Later revisions hash padding and the
	/// document id (null is treated as empty), then encrypt the digest with the key and 19 more
	/// times with the key XORed with 1 to 19. The result is a 32-byte array whose bytes from 16 on
	/// are zero.
	/// </summary>
	private byte[] ComputeUserValue(byte[] userPassword, int keyLength, byte revision, bool encryptMetadata, int permissions, byte[] documentId, byte[] ownerValue)
	{
		byte[] result;
		byte[] key = ComputeEncryptionKey(userPassword, keyLength, revision, encryptMetadata, permissions, documentId, ownerValue);
		if (revision == 2)
		{
			result = Rc4Cipher.Encrypt(padding, key);
		}
		else
		{
			GetHashAlgorithm().Initialize();
			GetHashAlgorithm().TransformBlock(padding, 0, padding.Length, padding, 0);
			if (documentId == null)
			{
				documentId = new byte[0];
			}
			GetHashAlgorithm().TransformFinalBlock(documentId, 0, documentId.Length);
			byte[] hash = Rc4Cipher.Encrypt(GetHashAlgorithm().Hash, key);
			for (byte i = 0; i < 19; i++)
			{
				hash = Rc4Cipher.Encrypt(hash, XorBytes(key, (byte)(i + 1)));
			}
			result = new byte[32];
			hash.CopyTo(result, 0);
			for (byte j = 16; j < result.Length; j++)
			{
				result[j] = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// For revision 5, this hashes the password with the key salt at bytes 40–47 of the user value;
	/// the other path takes the first 32 bytes of the user value instead. That hash is the AES key
	/// that encrypts the file key, so the user value must already be set.
	/// </summary>
	private byte[] ComputeUserEncryptedKey(byte[] userPassword)
	{
		byte[] hash;
		if (GetRevision() < 6)
		{
			hash = new byte[userPassword.Length + 8];
			Array.Copy(userPassword, 0, hash, 0, userPassword.Length);
			Array.Copy(GetUserValue(), 40, hash, userPassword.Length, 8);
			hash = GetHashAlgorithm().ComputeHash(hash);
		}
		else
		{
			hash = new byte[32];
			Array.Copy(GetUserValue(), hash, 32);
		}
		hash = AesCbcCipher.Encrypt(GetFileKey(), null, hash, false);
		return hash;
	}

	private byte[] ComputeUserEncryptedKeyR6(byte[] userPassword, byte[] keySalt)
	{
		byte[] hash = ComputeHashR6(userPassword, keySalt, new byte[0]);
		return AesCbcCipher.Encrypt(GetFileKey(), null, hash, false);
	}

	/// <summary>
	/// Draws 16 random bytes. The first 8 salt the hash, and all 16 are stored at bytes 32–47, so
	/// GetSalt later reads bytes 32–39 as the validation salt and bytes 40–47 as the key salt. The
	/// result is 32 hash bytes followed by 16 salt bytes, 48 in all.
	/// </summary>
	private byte[] ComputeUserValueR5(byte[] userPassword)
	{
		byte[] result = new byte[48];
		GetHashAlgorithm().Initialize();
		byte[] salt = new byte[16];
		new RNGCryptoServiceProvider().GetBytes(salt);
		byte[] hash = new byte[userPassword.Length + 8];
		Array.Copy(userPassword, 0, hash, 0, userPassword.Length);
		Array.Copy(salt, 0, hash, userPassword.Length, 8);
		hash = GetHashAlgorithm().ComputeHash(hash);
		Array.Copy(hash, 0, result, 0, 32);
		Array.Copy(salt, 0, result, 32, 16);
		return result;
	}

	/// <summary>
	/// Uses the same 48-byte layout, but only the validation salt is random here. The key salt
	/// comes from the caller so that the encrypted key can be computed with the same salt.
	/// </summary>
	private byte[] ComputeUserValueR6(byte[] userPassword, byte[] keySalt)
	{
		byte[] result = new byte[48];
		byte[] validationSalt = new byte[8];
		new RNGCryptoServiceProvider().GetBytes(validationSalt);
		if (userPassword.Length > 127)
		{
			Array.Resize(ref userPassword, 127);
		}
		Array.Copy(ComputeHashR6(userPassword, validationSalt, new byte[0]), result, 32);
		Array.Copy(validationSalt, 0, result, 32, 8);
		Array.Copy(keySalt, 0, result, 40, 8);
		return result;
	}

	/// <summary>
	/// Hashes the padded owner password, rehashes 50 more times for revision 3 and above, and keeps
	/// the first keyLength bytes. A keyLength longer than the digest makes Array.Copy throw.
	/// </summary>
	private byte[] ComputeOwnerKey(byte[] ownerPassword, int keyLength, byte revision)
	{
		byte[] padded = PadPassword(ownerPassword);
		GetHashAlgorithm().Initialize();
		byte[] hash = GetHashAlgorithm().ComputeHash(padded);
		if (revision >= 3)
		{
			for (int i = 0; i < 50; i++)
			{
				hash = GetHashAlgorithm().ComputeHash(hash);
			}
		}
		byte[] key = new byte[keyLength];
		Array.Copy(hash, key, keyLength);
		return key;
	}

	/// <summary>
	/// Encrypts the padded user password once with the owner key. For revision 3 and above it then
	/// makes 19 more passes with the key XORed with 1 to 19.
	/// </summary>
	private byte[] ComputeOwnerValue(byte[] userPassword, byte[] ownerPassword, int keyLength, byte revision)
	{
		byte[] key = ComputeOwnerKey(ownerPassword, keyLength, revision);
		byte[] result = Rc4Cipher.Encrypt(PadPassword(userPassword), key);
		if (revision >= 3)
		{
			for (byte i = 0; i < 19; i++)
			{
				result = Rc4Cipher.Encrypt(result, XorBytes(key, (byte)(i + 1)));
			}
		}
		return result;
	}

	/// <summary>
	/// Hashes the owner password, 8 salt bytes and the whole 48-byte user value, so the user value
	/// must be complete first. The salt is stored at bytes 32–47, as in the user value.
	/// </summary>
	private byte[] ComputeOwnerValueR5(byte[] ownerPassword)
	{
		byte[] result = new byte[48];
		GetHashAlgorithm().Initialize();
		byte[] salt = new byte[16];
		new RNGCryptoServiceProvider().GetBytes(salt);
		byte[] hash = new byte[ownerPassword.Length + 8 + 48];
		Array.Copy(ownerPassword, 0, hash, 0, ownerPassword.Length);
		Array.Copy(salt, 0, hash, ownerPassword.Length, 8);
		Array.Copy(GetUserValue(), 0, hash, ownerPassword.Length + 8, 48);
		hash = GetHashAlgorithm().ComputeHash(hash);
		Array.Copy(hash, 0, result, 0, 32);
		Array.Copy(salt, 0, result, 32, 16);
		return result;
	}

	private byte[] ComputeOwnerValueR6(byte[] ownerPassword, byte[] keySalt)
	{
		byte[] result = new byte[48];
		byte[] validationSalt = new byte[8];
		new RNGCryptoServiceProvider().GetBytes(validationSalt);
		if (ownerPassword.Length > 127)
		{
			Array.Resize(ref ownerPassword, 127);
		}
		Array.Copy(ComputeHashR6(ownerPassword, validationSalt, GetUserValue()), result, 32);
		Array.Copy(validationSalt, 0, result, 32, 8);
		Array.Copy(keySalt, 0, result, 40, 8);
		return result;
	}

	/// <summary>
	/// Takes the key salt from bytes 40–47 of the owner value, so it must run after
	/// ComputeOwnerValueR5 has set that value.
	/// </summary>
	private byte[] ComputeOwnerEncryptedKey(byte[] ownerPassword)
	{
		byte[] hash = new byte[ownerPassword.Length + 8 + 48];
		Array.Copy(ownerPassword, 0, hash, 0, ownerPassword.Length);
		Array.Copy(GetOwnerValue(), 40, hash, ownerPassword.Length, 8);
		Array.Copy(GetUserValue(), 0, hash, ownerPassword.Length + 8, GetUserValue().Length);
		GetHashAlgorithm().Initialize();
		hash = GetHashAlgorithm().ComputeHash(hash);
		return AesCbcCipher.Encrypt(GetFileKey(), null, hash, false);
	}

	private byte[] ComputeOwnerEncryptedKeyR6(byte[] ownerPassword, byte[] keySalt, byte[] userValue)
	{
		byte[] hash = ComputeHashR6(ownerPassword, keySalt, userValue);
		return AesCbcCipher.Encrypt(GetFileKey(), null, hash, false);
	}

	private byte[] ComputeOwnerEncryptedKey(string ownerPassword)
	{
		return ComputeOwnerEncryptedKey(ByteConverter.GetBytes(ownerPassword, true));
	}

	/// <summary>
	/// Rejects values shorter than 48 bytes, the size the R5 and R6 value helpers produce, with
	/// SecurityException.
	/// </summary>
	private byte[] GetSalt(byte[] value, int offset)
	{
		if (value.Length < 48)
		{
			throw new SecurityException(StringTable.GetString(391911403));
		}
		byte[] salt = new byte[8];
		Array.Copy(value, offset, salt, 0, 8);
		return salt;
	}

	private byte[] GetValidationSalt(byte[] value)
	{
		return GetSalt(value, 32);
	}

	private byte[] GetKeySalt(byte[] value)
	{
		return GetSalt(value, 40);
	}

	/// <summary>
	/// Decrypts the permissions block with the recovered key. Wrong marker bytes at 9–11, or bytes
	/// 0–3 that disagree with the context permissions, raise a SecurityException with different
	/// messages.
	/// </summary>
	private void ValidatePermissions(byte[] perms, byte[] key)
	{
		byte[] decrypted = AesCbcCipher.Decrypt(perms, null, key, false);
		if (decrypted[9] != 97 || decrypted[10] != 100 || decrypted[11] != 98)
		{
			throw new SecurityException(StringTable.GetString(391910945));
		}
		if (decrypted[0] != (GetContext().GetPermissions() & 255) || decrypted[1] != ((GetContext().GetPermissions() >> 8) & 255) || decrypted[2] != ((GetContext().GetPermissions() >> 16) & 255) || decrypted[3] != ((GetContext().GetPermissions() >> 24) & 255))
		{
			throw new SecurityException(StringTable.GetString(391911022));
		}
	}

	/// <summary>
	/// The hash input is the password, the owner value's validation salt and the 48-byte user
	/// value. Revision 6 iterates it through ComputeHashR6; either way the first 32 bytes are
	/// compared.
	/// </summary>
	private bool IsOwnerPasswordAes(byte[] ownerPassword, byte[] userValue, byte[] ownerValue, byte[] userEncryptedKey, byte[] ownerEncryptedKey)
	{
		byte[] hash;
		if (GetRevision() < 6)
		{
			hash = new byte[ownerPassword.Length + 8 + 48];
			Array.Copy(ownerPassword, 0, hash, 0, ownerPassword.Length);
			Array.Copy(GetValidationSalt(ownerValue), 0, hash, ownerPassword.Length, 8);
			Array.Copy(userValue, 0, hash, ownerPassword.Length + 8, 48);
			hash = GetHashAlgorithm().ComputeHash(hash);
		}
		else
		{
			byte[] salt = new byte[8];
			Array.Copy(GetValidationSalt(ownerValue), salt, salt.Length);
			hash = ComputeHashR6(ownerPassword, salt, userValue);
		}
		return CompareValues(GetRevision(), ownerValue, hash);
	}

	/// <summary>
	/// Tries the password as the user password first, then as the owner password. On a match it
	/// rehashes with the matching key salt, uses that hash to decrypt the corresponding encrypted
	/// file key, stores the key, checks the permissions block and returns the key. If both checks
	/// fail it throws InvalidPasswordException.
	/// </summary>
	private byte[] RecoverEncryptionKey(byte[] password, byte[] userValue, byte[] ownerValue, byte[] userEncryptedKey, byte[] ownerEncryptedKey, byte[] perms)
	{
		if (password == null)
		{
			password = new byte[0];
		}
		// The password is cut to 127 bytes here as well, so it matches the truncation used when
		// the values were built.
		if (password.Length > 127)
		{
			Array.Resize(ref password, 127);
		}
		GetHashAlgorithm().Initialize();
		byte[] hash;
		if (GetRevision() < 6)
		{
			hash = new byte[password.Length + 8];
			Array.Copy(password, 0, hash, 0, password.Length);
			Array.Copy(GetValidationSalt(userValue), 0, hash, password.Length, 8);
			hash = GetHashAlgorithm().ComputeHash(hash);
		}
		else
		{
			byte[] salt = new byte[8];
			Array.Copy(GetValidationSalt(userValue), salt, salt.Length);
			hash = ComputeHashR6(password, salt, new byte[0]);
		}
		if (CompareValues(GetRevision(), userValue, hash))
		{
			if (GetRevision() < 6)
			{
				hash = new byte[password.Length + 8];
				Array.Copy(password, 0, hash, 0, password.Length);
				Array.Copy(GetKeySalt(userValue), 0, hash, password.Length, 8);
				hash = GetHashAlgorithm().ComputeHash(hash);
			}
			else
			{
				byte[] keySalt = new byte[8];
				Array.Copy(GetKeySalt(userValue), keySalt, keySalt.Length);
				hash = ComputeHashR6(password, keySalt, new byte[0]);
			}
			SetKey(AesCbcCipher.Decrypt(userEncryptedKey, null, hash, false));
			ValidatePermissions(perms, GetKey());
			return GetKey();
		}
		// The owner path uses the owner value's salts and mixes the user value into the hash,
		// matching how ComputeOwnerValueR5, ComputeOwnerValueR6 and the owner encrypted-key
		// helpers built them.
		if (IsOwnerPasswordAes(password, userValue, ownerValue, userEncryptedKey, ownerEncryptedKey))
		{
			if (GetRevision() < 6)
			{
				hash = new byte[password.Length + 8 + 48];
				Array.Copy(password, 0, hash, 0, password.Length);
				Array.Copy(GetKeySalt(ownerValue), 0, hash, password.Length, 8);
				Array.Copy(userValue, 0, hash, password.Length + 8, 48);
				hash = GetHashAlgorithm().ComputeHash(hash);
			}
			else
			{
				byte[] keySalt = new byte[8];
				Array.Copy(GetKeySalt(ownerValue), keySalt, keySalt.Length);
				hash = ComputeHashR6(password, keySalt, userValue);
			}
			SetKey(AesCbcCipher.Decrypt(ownerEncryptedKey, null, hash, false));
			ValidatePermissions(perms, GetKey());
			return GetKey();
		}
		throw new InvalidPasswordException(StringTable.GetString(391911288));
	}
}
