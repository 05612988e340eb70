/*
 * Key agreement whose base result is not returned directly. It goes, with the stored email,
 * encryption algorithm and Version(), through SecretValueDeriver.DeriveKey. The constructor
 * requires both stored values.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class PrivateKeyAgreement : KeyAgreement
{
	private readonly string email;

	private readonly StreamBase encryptionAlgorithm;

	public PrivateKeyAgreement(string email, StreamBase encryptionAlgorithm)
	{
		this.email = email ?? throw new ArgumentNullException("email");
		this.encryptionAlgorithm = encryptionAlgorithm ?? throw new ArgumentNullException("encryptionAlgOID");
	}

	public override BigInteger Derive(CipherParameters parameters)
	{
		BigInteger bigInteger = base.Derive(parameters);
		return SecretValueDeriver.DeriveKey(email, encryptionAlgorithm, Version(), bigInteger);
	}
}
