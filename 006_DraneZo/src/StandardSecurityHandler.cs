/// <summary>
/// Validates a password against the owner and user entries of the security data, and derives the
/// encryption key from the password that is accepted. If the supplied password fails the direct
/// user check, it is treated as an owner password. The user password is recovered by RC4-decrypting
/// the owner entry with a key derived from that password, and the recovered value replaces the
/// stored password before a second check. Key derivation and entry comparison are delegated to
/// CryptoAlgorithmMapper, which uses the hash algorithm set at the start of ReadSecurityDictionary.
/// </summary>
internal class StandardSecurityHandler : SecurityHandlerBase
{
	protected override void ReadSecurityDictionary(EncryptionSettings settings)
	{
		// The hash algorithm must be set first, because every later check and key derivation reads
		// it through GetHashAlgorithm.
		SetHashAlgorithm(DigestHelper2.GetDefaultHashAlgorithm());
		if (!CheckPassword(GetParameters().GetPassword()))
		{
			GetParameters().SetPassword(RecoverUserPassword(GetParameters().GetPassword()));
			if (!CheckPassword(GetParameters().GetPassword()))
			{
				// Thrown only when both the direct check and the check with the recovered password
				// fail.
				throw new DraneZo.InvalidPasswordException(StringTable5.Lookup(-844350859));
			}
		}
		// The key is derived from the stored password, which may by now be the recovered user
		// password.
		SetEncryptionKey(ComputeEncryptionKey(GetParameters().GetPassword()));
	}

	protected override void SetDefaultAlgorithm(EncryptionSettings settings)
	{
		GetParameters().SetAlgorithm(DraneZo.CryptoAlgorithm.RC4x40);
	}

	protected override bool TryDecryptKey(byte[] encryptionKey, out byte[] fixedKey)
	{
		// A 32-byte key is rejected, leaving fixedKey null. Keys of any other length are
		// normalised by CryptoAlgorithmMapper.
		fixedKey = null;
		if (encryptionKey.Length == 32)
		{
			return false;
		}
		fixedKey = CryptoAlgorithmMapper.NormalizeKey(encryptionKey);
		return true;
	}

	public override bool CheckUserPassword(string password)
	{
		int handlerRevision = GetRevision();
		byte keyLength = GetKeyLength();
		bool encryptMetadata = GetEncryptMetadata();
		int permissions = GetParameters().GetPermissions();
		byte[] documentId = GetParameters().GetDocumentId();
		byte[] ownerEntry = GetOwnerEntry();
		byte[] userEntry = GetUserEntry();
		// The password is first run through ComputeKeyHash, which decrypts the owner entry. The
		// result is true only when those decrypted bytes reproduce the user entry.
		byte[] userPasswordBytes = ComputeKeyHash(MathHelper.ToBytes(password, true), handlerRevision, keyLength, ownerEntry);
		return CheckPassword(userPasswordBytes, handlerRevision, keyLength, encryptMetadata, permissions, documentId, ownerEntry, userEntry);
	}

	public override bool CheckPassword(string userPassword)
	{
		return CheckPassword(MathHelper.ToBytes(userPassword), GetRevision(), GetKeyLength(), GetEncryptMetadata(), GetParameters().GetPermissions(), GetParameters().GetDocumentId(), GetOwnerEntry(), GetUserEntry());
	}

	private byte[] ComputeEncryptionKey(string userPassword)
	{
		return CryptoAlgorithmMapper.ComputeEncryptionKey(MathHelper.ToBytes(userPassword), GetRevision(), GetKeyLength(), GetEncryptMetadata(), GetParameters().GetPermissions(), GetParameters().GetDocumentId(), GetOwnerEntry(), GetHashAlgorithm());
	}

	private string RecoverUserPassword(string ownerPassword)
	{
		byte[] ownerPasswordBytes = MathHelper.ToBytes(ownerPassword, true);
		return MathHelper.FromBytes(ComputeKeyHash(ownerPasswordBytes, GetRevision(), GetKeyLength(), GetOwnerEntry()));
	}

	/// <summary>
	/// Virtual, so subclasses can change how the owner-entry key is derived.
	/// </summary>
	protected virtual byte[] ComputeKeyHash(byte[] passwordBytes, int handlerRevision, byte keyLength, byte[] ownerEntry)
	{
		byte[] key = CryptoAlgorithmMapper.ComputeOwnerKey(passwordBytes, handlerRevision, keyLength, GetHashAlgorithm());
		return Rc4Cipher.Decrypt(ownerEntry, key);
	}

	private bool CheckPassword(byte[] passwordBytes, int handlerRevision, byte keyLength, bool encryptMetadata, int permissions, byte[] documentId, byte[] ownerEntry, byte[] userEntry)
	{
		// Rebuilds the user entry from the candidate bytes and compares it with the stored entry,
		// using keyLength.
		byte[] computedEntry = CryptoAlgorithmMapper.ComputeUserEntry(passwordBytes, handlerRevision, keyLength, encryptMetadata, permissions, documentId, ownerEntry, GetHashAlgorithm());
		return CryptoAlgorithmMapper.CompareUserEntry(keyLength, computedEntry, userEntry);
	}
}
