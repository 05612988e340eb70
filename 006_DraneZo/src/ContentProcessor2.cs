/// <summary>
/// Abstract base for per-document content encryption. It holds key material that derived classes
/// fill in through ComputeKey and the protected setters, and it routes each object's data to an RC4
/// or AES routine chosen by the SecuritySettings algorithm. For RC4 and 128-bit AES, a per-object
/// key is derived by hashing the file key with the object and generation numbers, which requires a
/// hash algorithm to be set first. 256-bit AES uses the file key directly, and unlisted algorithms
/// throw.
/// </summary>
internal abstract class ContentProcessor2
{
	private bool initialized;
	private System.Security.Cryptography.HashAlgorithm hashAlgorithm;
	private byte flags;
	private byte[] objectKey;
	private byte[] baseKey;
	private byte[] aesKey;
	private byte[] ownerKey;
	private byte[] userKey;
	private byte[] fileKey;
	private byte[] permissionsBytes;

	private readonly SecuritySettings cryptMethod;
	/// <summary>
	/// Key size in bits; a value of 0 makes RC4x128 fall back to a 16-byte key.
	/// </summary>
	private int keyBits;

	public abstract void ComputeKey();

	protected ContentProcessor2(SecuritySettings cryptAlgorithm)
	{
		SetInitialized(true);
		cryptMethod = cryptAlgorithm;
	}

	protected bool IsInitialized() {
		return initialized;
	}

	protected void SetInitialized(bool value)
	{
		initialized = value;
	}

	protected System.Security.Cryptography.HashAlgorithm GetHashAlgorithm() {
		return hashAlgorithm;
	}

	protected void SetHashAlgorithm(System.Security.Cryptography.HashAlgorithm value)
	{
		hashAlgorithm = value;
	}

	protected byte GetFlags() {
		return flags;
	}

	protected void SetFlags(byte value)
	{
		flags = value;
	}

	protected byte[] GetObjectKey() {
		return objectKey;
	}

	protected void SetObjectKey(byte[] value)
	{
		objectKey = value;
	}

	protected byte[] GetBaseKey() {
		return baseKey;
	}

	protected void SetBaseKey(byte[] value)
	{
		baseKey = value;
	}

	protected byte[] GetAesKey() {
		return aesKey;
	}

	protected void SetAesKey(byte[] value)
	{
		aesKey = value;
	}

	protected byte[] GetOwnerKey() {
		return ownerKey;
	}

	protected void SetOwnerKey(byte[] value)
	{
		ownerKey = value;
	}

	protected byte[] GetUserKey() {
		return userKey;
	}

	protected void SetUserKey(byte[] value)
	{
		userKey = value;
	}

	protected byte[] GetFileKey() {
		return fileKey;
	}

	protected void SetFileKey(byte[] value)
	{
		fileKey = value;
	}

	protected byte[] GetPermissionsBytes() {
		return permissionsBytes;
	}

	protected void SetPermissionsBytes(byte[] value)
	{
		permissionsBytes = value;
	}

	internal SecuritySettings GetCryptMethod() {
		return cryptMethod;
	}

	internal int GetKeyBits() {
		return keyBits;
	}

	internal void SetKeyBits(int value)
	{
		keyBits = value;
	}

	protected int ComputeKeyLength()
	{
		DraneZo.CryptoAlgorithm method = GetCryptMethod().Algorithm();
		return EncryptionHelper.GetKeyLength(method, GetKeyBits());
	}

	/// <summary>
	/// Derives the object key unless the algorithm is AESx256, then passes data to the routine for
	/// that algorithm. Any other algorithm value throws NotSupportedException.
	/// </summary>
	public virtual byte[] DecryptData(byte[] data, int objectNumber, int generationNumber)
	{
		byte[] key = null;

		if (GetCryptMethod().Algorithm() != DraneZo.CryptoAlgorithm.AESx256) {
			// Get the encryption key for this object/generation
			key = DeriveKeyFromNumbers(objectNumber, generationNumber);
		}

		switch (GetCryptMethod().Algorithm()) {
			case DraneZo.CryptoAlgorithm.RC4x40:
			case DraneZo.CryptoAlgorithm.RC4x128:
				return Rc4Cipher3.Rc4Transform(data, key);
			case DraneZo.CryptoAlgorithm.AESx128:
				return AesEncryptionHelper.Encrypt(data, key);
			case DraneZo.CryptoAlgorithm.AESx256:
				return AesEncryptionHelper.Encrypt(data, GetFileKey());
			default:
				throw new System.NotSupportedException(StringDecoder2.GetString(1581119798));
		}
	}

	/// <summary>
	/// Uses the same key selection as DecryptData; unlisted algorithms throw
	/// NotImplementedException.
	/// </summary>
	public virtual byte[] EncryptData(byte[] data, int objectNumber, int generationNumber)
	{
		byte[] key = null;

		if (GetCryptMethod().Algorithm() != DraneZo.CryptoAlgorithm.AESx256) {
			// Get the encryption key for this object/generation
			key = DeriveKeyFromNumbers(objectNumber, generationNumber);
		}

		switch (GetCryptMethod().Algorithm()) {
			case DraneZo.CryptoAlgorithm.RC4x40:
			case DraneZo.CryptoAlgorithm.RC4x128:
				return Rc4Cipher3.Rc4Transform(data, key);
			case DraneZo.CryptoAlgorithm.AESx128:
				return AesEncryptionHelper.Decrypt(data, key, true);
			case DraneZo.CryptoAlgorithm.AESx256:
				return AesEncryptionHelper.Decrypt(data, GetFileKey(), true);
			default:
				throw new System.NotImplementedException(StringDecoder2.GetString(1581119798));
		}
	}

	/// <summary>
	/// Both this method and IsStringEncrypted return false in the base class, whatever the
	/// argument.
	/// </summary>
	public virtual bool IsPrintingAllowed(string ownerPassword)
	{
		return false;
	}

	public virtual bool IsStringEncrypted(string value)
	{
		return false;
	}

	/// <summary>
	/// Hashes keyLength bytes of paddedPassword (5 for RC4x40, keyBits / 8 or 16 for RC4x128, 16
	/// for AESx128, 0 otherwise), then the low three bytes of objectNumber and the low two of
	/// generationNumber, little-endian.
	/// </summary>
	protected byte[] DeriveObjectKey(byte[] paddedPassword, int objectNumber, int generationNumber, DraneZo.CryptoAlgorithm cryptoMethod)
	{
		byte[] key;
		int keyLength = 0;

		switch (cryptoMethod) {
			case DraneZo.CryptoAlgorithm.RC4x40:
				keyLength = 5;

				break;
			case DraneZo.CryptoAlgorithm.RC4x128:
				if (GetKeyBits() > 0) {
					keyLength = GetKeyBits() / 8;
				} else {
					keyLength = 16;
				}

				break;
			case DraneZo.CryptoAlgorithm.AESx128:
				keyLength = 16;

				break;
		}

		byte[] mkey = new byte[keyLength];
		System.Array.Copy(paddedPassword, mkey, keyLength);

		// Object 0x012345 with generation 2 gives bytes 45 23 01 02 00.
		key = new byte[5];
		key[0] = (byte)objectNumber;
		key[1] = (byte)(objectNumber >> 8);
		key[2] = (byte)(objectNumber >> 16);
		key[3] = (byte)generationNumber;
		key[4] = (byte)(generationNumber >> 8);

		// Initialize resets state left by an earlier derivation, since the same HashAlgorithm
		// instance serves every object.
		GetHashAlgorithm().Initialize();
		GetHashAlgorithm().TransformBlock(mkey, 0, mkey.Length, mkey, 0);
		if (cryptoMethod == DraneZo.CryptoAlgorithm.RC4x40 || cryptoMethod == DraneZo.CryptoAlgorithm.RC4x128) {
			GetHashAlgorithm().TransformFinalBlock(key, 0, key.Length);
		} else if (cryptoMethod == DraneZo.CryptoAlgorithm.AESx128) {
			GetHashAlgorithm().TransformBlock(key, 0, key.Length, key, 0);

			// AESx128 hashes this fixed four-byte suffix after the numbers before finishing.
			byte[] extraData = { 0x73, 0x41, 0x6c, 0x54 };
			GetHashAlgorithm().TransformFinalBlock(extraData, 0, extraData.Length);
		}

		// Key length plus 5, capped at 16: RC4x40 yields 10 bytes, and the 16-byte cases yield 16.
		byte[] hash = new byte[System.Math.Min(mkey.Length + 5, 16)];

		System.Array.Copy(GetHashAlgorithm().Hash, hash, hash.Length);
		return hash;
	}

	/// <summary>
	/// The base version keys from the file key; overriding it changes the key for both DecryptData
	/// and EncryptData.
	/// </summary>
	protected virtual byte[] DeriveKeyFromNumbers(int objectNumber, int generationNumber)
	{
		return DeriveObjectKey(
				GetFileKey(),
				objectNumber,
				generationNumber,
				GetCryptMethod().Algorithm());
	}
}
