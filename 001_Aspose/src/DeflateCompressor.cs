/*
 * Signs or verifies data. Bytes written go into the digest, and Buffer or TryWrite turn the digest
 * output into a signature, or check one, through the encoder and the share scheme. Configure must
 * run first: it fixes the mode, checks that the key's flag matches that mode, resets the digest
 * and configures the encoder.
 */
using System;

internal sealed class DeflateCompressor : IBinaryChannel
{
	private readonly IEncodedInteger encoder;

	private readonly IByteStream digest;

	private readonly IShareScheme scheme;

	private bool forSigning;

	public DeflateCompressor(IEncodedInteger encoder, IByteStream digest)
		: this(encoder, digest, (IShareScheme)SignatureCodec.bspi)
	{
	}

	public DeflateCompressor(IEncodedInteger encoder, IByteStream digest, IShareScheme scheme)
	{
		this.encoder = encoder;
		this.digest = digest;
		this.scheme = scheme;
	}

	public string Label
	{
		get
		{
			return digest.ReadText() + StringTable.xjd(-301793090) + encoder.Text;
		}
	}

	public void Configure(bool forSigning, CipherParameters parameters)
	{
		this.forSigning = forSigning;
		FlagOperand key = (FlagOperand)KeyConverter2.akhe(parameters);
		// Signing needs a key whose GetFlag() is true, and verifying needs one whose flag is
		// false; a mismatch throws before the digest is reset.
		if (forSigning && !key.GetFlag())
		{
			throw new CustomException(StringTable.xjd(-301844683));
		}
		if (!forSigning && key.GetFlag())
		{
			throw new CustomException(StringTable.xjd(-301844727));
		}
		Flush();
		this.encoder.Configure(forSigning, parameters);
	}

	public void WriteByte(byte b)
	{
		digest.WriteByte(b);
	}

	public void WriteBytes(byte[] buf, int off, int len)
	{
		digest.WriteBytes(buf, off, len);
	}

	public int Position()
	{
		return scheme.Degree(GetPublicKey());
	}

	public byte[] Buffer()
	{
		if (!forSigning)
		{
			throw new System.InvalidOperationException(StringTable.xjd(-301844639));
		}
		// The digest output is read into a buffer sized by digest.Position(), split by the encoder
		// into two integers and encoded by the scheme.
		byte[] hash = new byte[digest.Position()];
		digest.ReadBytes(hash, 0);
		Org.BouncyCastle.Math.BigInteger[] parts = encoder.Split(hash);
		try
		{
			return scheme.Reconstruct(GetPublicKey(), parts[0], parts[1]);
		}
		catch (System.Exception ex)
		{
			throw new System.InvalidOperationException(StringTable.xjd(-301845343), ex);
		}
	}

	public bool TryWrite(byte[] signature)
	{
		if (forSigning)
		{
			throw new System.InvalidOperationException(StringTable.xjd(-301845376));
		}
		byte[] hash = new byte[digest.Position()];
		digest.ReadBytes(hash, 0);
		try
		{
			Org.BouncyCastle.Math.BigInteger[] decode = scheme.Split(GetPublicKey(), signature);
			return encoder.Verify(hash, decode[0], decode[1]);
		}
		catch (System.Exception)
		{
			return false;
		}
	}

	public void Flush()
	{
		this.digest.Flush();
	}

	protected Org.BouncyCastle.Math.BigInteger GetPublicKey()
	{
		return this.encoder.Value;
	}
}
