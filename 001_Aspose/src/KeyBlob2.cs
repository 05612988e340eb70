/*
 * Keeps a byte payload, copied through ArrayCopier.acrp on the way in and out, and slices it into
 * fields. The second constructor concatenates salt, nonce, wrappedKey, ciphertext and macTag in
 * that order. The getters cut fixed ranges, so they assume a 32-byte salt, an 8-byte nonce, a
 * wrapped key of 2 × bxon() bytes and a 32-byte tag. The constructors check none of these lengths.
 */
using System;

internal sealed class KeyBlob2 : ConfiguredBase
{
	public KeyBlob2(KeyParameters3 parameters, byte[] data) : base(true, parameters)
	{
		this.payload = ArrayCopier.acrp(data);
	}

	public KeyBlob2(KeyParameters3 parameters, byte[] salt, byte[] nonce, byte[] wrappedKey, byte[] ciphertext, byte[] macTag) : base(true, parameters)
	{
		int num = salt.Length + nonce.Length + wrappedKey.Length + ciphertext.Length + macTag.Length;
		this.payload = new byte[num];
		int num2 = 0;
		Array.Copy(salt, 0, this.payload, num2, salt.Length);
		num2 += salt.Length;
		Array.Copy(nonce, 0, this.payload, num2, nonce.Length);
		num2 += nonce.Length;
		Array.Copy(wrappedKey, 0, this.payload, num2, wrappedKey.Length);
		num2 += wrappedKey.Length;
		Array.Copy(ciphertext, 0, this.payload, num2, ciphertext.Length);
		num2 += ciphertext.Length;
		Array.Copy(macTag, 0, this.payload, num2, macTag.Length);
	}

	public byte[] GetPayloadCopy()
	{
		return ArrayCopier.acrp(this.payload);
	}

	public byte[] ComputeDigest()
	{
		return base.GetSettings().bxor().tjg(this.payload);
	}

	public byte[] GetPayloadClone()
	{
		return ArrayCopier.acrp(this.payload);
	}

	internal byte[] GetSalt()
	{
		return ArrayCopier.acrq(this.payload, 0, 32);
	}

	internal byte[] GetNonce()
	{
		return ArrayCopier.acrq(this.payload, 32, 40);
	}

	internal byte[] GetWrappedKey()
	{
		return ArrayCopier.acrq(this.payload, 40, 40 + base.GetSettings().bxon() * 2);
	}

	internal byte[] GetCiphertext()
	{
		return ArrayCopier.acrq(this.payload, 40 + base.GetSettings().bxon() * 2, this.payload.Length - 32);
	}

	internal byte[] GetMacTag()
	{
		return ArrayCopier.acrq(this.payload, this.payload.Length - 32, this.payload.Length);
	}

	/// <summary>
	/// readonly fixes only the reference; the array's bytes can still be changed through it.
	/// </summary>
	internal readonly byte[] payload;
}
