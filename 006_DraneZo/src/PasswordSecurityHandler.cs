/*
 * Checks passwords and derives the file key for a security handler. WriteOutput sets the default
 * hash algorithm and tries the stored password as a user password. If that fails, it treats the
 * password as an owner password, recovers the user password from it and retries, then derives the
 * key from whichever password verified. Owner checks turn the owner string into a candidate
 * through ComputeObjectKey and then verify it the same way as a user password.
 */
using DraneZo;

internal class PasswordSecurityHandler : HeaderProcessor
{
	protected override void WriteOutput(SecuritySettings settings)
	{
		dkpz(DigestAlgorithms.CreateDefaultHashAlgorithm());
		// When this second check also fails, InvalidPasswordException is thrown and no key is set.
		if (!VerifyEncodedPassword(dkqq().UserPassword))
		{
			dkqq().UserPassword = RecoverUserPassword(dkqq().UserPassword);
			if (!VerifyEncodedPassword(dkqq().UserPassword))
			{
				throw new InvalidPasswordException(StringDecoder2.GetString(1581106575));
			}
		}
		// Runs only after a user password has verified.
		dkqn(ComputeFileKey(dkqq().UserPassword));
	}

	protected override void PrepareOutput(SecuritySettings settings)
	{
		dkqq().Algorithm = CryptoAlgorithm.RC4x40;
	}

	protected override bool TryTransform(byte[] data, out byte[] bytes)
	{
		bytes = null;
		// A 32-byte input gives false and null output; any other length is padded through
		// EncryptionHelper.PadKey.
		if (data.Length == 32)
		{
			return false;
		}
		bytes = EncryptionHelper.PadKey(data);
		return true;
	}

	public override bool __n41d862b97227b4ecea5eb693(string owner)
	{
		int type = dkqt();
		byte pad_string = dkqa();
		bool isEncrypt = dkpw();
		int length = dkqq().KeyLength;
		byte[] permissions = dkqq().Key;
		byte[] fileID = dkqe();
		byte[] String_Value = dkqi();
		byte[] owner2 = ComputeObjectKey(PdfUtility.ToByteArray(owner), type, pad_string, fileID);
		return VerifyEncodedPassword(owner2, type, pad_string, isEncrypt, length, permissions, fileID, String_Value);
	}

	public override bool VerifyEncodedPassword(string user)
	{
		return VerifyEncodedPassword(PdfUtility.ToByteArray(user), dkqt(), dkqa(), dkpw(), dkqq().KeyLength, dkqq().Key, dkqe(), dkqi());
	}

	private byte[] ComputeFileKey(string user)
	{
		return EncryptionHelper.avpo(PdfUtility.ToByteArray(user), dkqt(), dkqa(), dkpw(), dkqq().KeyLength, dkqq().Key, dkqe(), dkpy());
	}

	private string RecoverUserPassword(string owner)
	{
		return PdfUtility.BytesToLatin1String(ComputeObjectKey(PdfUtility.ToByteArray(owner, true), dkqt(), dkqa(), dkqe()));
	}

	/// <summary>
	/// Virtual, so a subclass can change how an owner string becomes a candidate. The base hashes
	/// the bytes with EncryptionHelper.DeriveHash and passes the fourth argument and that hash to
	/// Rc4Cipher3.Rc4Apply.
	/// </summary>
	protected virtual byte[] ComputeObjectKey(byte[] bytes1, int type, byte pad_string, byte[] fileID)
	{
		byte[] array = EncryptionHelper.DeriveHash(bytes1, type, pad_string, dkpy());
		return Rc4Cipher3.Rc4Apply(fileID, array);
	}

	private bool VerifyEncodedPassword(byte[] data, int type, byte pad_string, bool isEncrypt, int length, byte[] permissions, byte[] fileID, byte[] String_Value)
	{
		byte[] bytes = EncryptionHelper.ComputeEncryptionHash(data, type, pad_string, isEncrypt, length, permissions, fileID, dkpy());
		return EncryptionHelper.KeysMatch(pad_string, bytes, String_Value);
	}
}
