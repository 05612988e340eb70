/*
 * Wraps one signing identity, read either from a bare certificate or from a password-protected key
 * store, and signs or checks data with it. Both constructors set certificate and publicKey, but
 * only the key-store one sets privateKey, which Encrypt uses. Encrypt, Verify and GetKeyType share
 * one type dispatch: FormatKeyBase first, then NamedItemBase, then anything else. That dispatch
 * picks both the channel-name suffix and the reported hoc value.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class PkcsKeyPair : ixh
{
	private FlagOperand privateKey;

	private FlagOperand publicKey;

	private DataSource certificate;

	/// <summary>
	/// Certificate-only form: the parsed certificate supplies the public key, and privateKey stays
	/// null.
	/// </summary>
	internal PkcsKeyPair(byte[] data)
		: base(data)
	{
		SequenceParser parser = new SequenceParser();
		certificate = parser.Parse(data);
		publicKey = certificate.xmf();
	}

	internal PkcsKeyPair(byte[] data, string password)
		: base(data, password)
	{
		DavOptionsBuilder builder = new DavOptionsBuilder();
		dav store = builder.Build();
		store.ajko(new MemoryStream(data), password.ToCharArray());
		string alias = null;
		// Scans every alias and keeps the last one for which ajkq is true; if none qualifies,
		// alias is still null when passed to ajko.
		foreach (string item in store.ajko())
		{
			if (store.ajkq(item))
			{
				alias = item;
			}
		}
		// The private key and the certificate come from the same chosen alias, so they belong to
		// one entry.
		privateKey = store.ajko(alias).bpcd();
		certificate = store.ajks(alias).ataq();
		publicKey = certificate.xmf();
	}

	[SpecialName]
	internal override byte[] RawKey()
	{
		return certificate.xmg();
	}

	[SpecialName]
	internal override string KeyIdentifier()
	{
		return certificate.xlk().ToString();
	}

	[SpecialName]
	internal override string KeyLabel()
	{
		return certificate.xll().bsds(ConfigDefaults.bsbu)[0].ToString();
	}

	[SpecialName]
	internal override string KeyUsage()
	{
		return certificate.xlj().ToString();
	}

	/// <summary>
	/// DhPublicKey and PrimeGroupParameters keys go to the matching ToKeyXml overload, while a
	/// NamedReference key yields null.
	/// </summary>
	internal override string DescribeSpec()
	{
		if (publicKey is DhPublicKey)
		{
			return ToKeyXml((DhPublicKey)publicKey);
		}
		if (publicKey is NamedReference)
		{
			return null;
		}
		// Any other key type must be a PrimeGroupParameters, or this cast throws
		// InvalidCastException.
		return ToKeyXml((PrimeGroupParameters)publicKey);
	}

	/// <summary>
	/// Signs with the private key. The digest name plus a key-type suffix names the channel, the
	/// data is written in one call, and Buffer returns the signature.
	/// </summary>
	internal override byte[] Encrypt(byte[] data, ayf digest)
	{
		string digestName = ixh.bqsw(digest);
		IBinaryChannel channel;
		if (privateKey is FormatKeyBase)
		{
			channel = NamespaceLookup.anid(digestName + StringTable.xjd(-301380396));
		}
		else if (privateKey is NamedItemBase)
		{
			channel = NamespaceLookup.anid(digestName + StringTable.xjd(-301380410));
		}
		else
		{
			channel = NamespaceLookup.anid(digestName + StringTable.xjd(-301380554));
		}
		channel.Configure(true, (CipherParameters)privateKey);
		channel.WriteBytes(data, 0, data.Length);
		byte[] signature = channel.Buffer();
		// BigIntegerKey3 signatures are reshaped with DecodeSignature to busb's bit length divided
		// by 8 in integer division; for example, 256 bits gives 32.
		if (privateKey is BigIntegerKey3)
		{
			BigIntegerKey3 key = (BigIntegerKey3)privateKey;
			signature = DerSignatureCodec.DecodeSignature(signature, key.GetFormatKey().busb().cjlc() / 8);
		}
		else if (privateKey is EcDomain)
		{
			// Rounds up so odd bit lengths still fit; for example, 521 bits gives ceil(65.125) =
			// 66.
			int signatureLength = (int)Math.Ceiling((double)((EcDomain)privateKey).bhky().atja().lfc() / 8.0);
			signature = DerSignatureCodec.DecodeSignature(signature, signatureLength);
		}
		return signature;
	}

	/// <summary>
	/// Uses the same channel choice as Encrypt, but keyed on publicKey and configured with false,
	/// so the channel checks instead of signing.
	/// </summary>
	internal override bool Verify(byte[] data, byte[] signature, ayf digest)
	{
		string digestName = ixh.bqsw(digest);
		IBinaryChannel channel;
		if (publicKey is FormatKeyBase)
		{
			channel = NamespaceLookup.anid(digestName + StringTable.xjd(-301380396));
		}
		else if (publicKey is NamedItemBase)
		{
			channel = NamespaceLookup.anid(digestName + StringTable.xjd(-301380410));
		}
		else
		{
			channel = NamespaceLookup.anid(digestName + StringTable.xjd(-301380554));
		}
		channel.Configure(false, (CipherParameters)publicKey);
		channel.WriteBytes(data, 0, data.Length);
		// For FormatKeyBase and NamedItemBase keys, the incoming signature passes through
		// EncodeSignature first; other keys hand it unchanged to TryWrite.
		if (publicKey is FormatKeyBase || publicKey is NamedItemBase)
		{
			return channel.TryWrite(DerSignatureCodec.EncodeSignature(signature));
		}
		return channel.TryWrite(signature);
	}

	/// <summary>
	/// The container's content is copied into content before any check, so content is filled even
	/// when the result is false.
	/// </summary>
	internal override bool TryUnwrap(byte[] data, out byte[] content)
	{
		amd container = new amd(data);
		IStreamConsumer consumer = container.umj();
		MemoryStream memoryStream = new MemoryStream();
		try
		{
			consumer.yso(memoryStream);
			content = memoryStream.ToArray();
		}
		finally
		{
			((IDisposable)memoryStream)?.Dispose();
		}
		// Returns on the first iteration, so only the first signer is checked against certificate;
		// with no signers the result is false.
		foreach (BindingSource signer in container.umg().badg())
		{
			return signer.lii(certificate);
		}
		return false;
	}

	internal override byte[] EncodeText(string text)
	{
		ObjectIdentifier identifier = new ObjectIdentifier(text);
		return identifier.ToBytes();
	}

	/// <summary>
	/// Same type order as Encrypt and Verify: FormatKeyBase maps to Dsa, NamedItemBase to Ecdsa,
	/// and everything else to Rsa.
	/// </summary>
	internal override hoc GetKeyType()
	{
		if (publicKey is FormatKeyBase)
		{
			return hoc.Dsa;
		}
		if (publicKey is NamedItemBase)
		{
			return hoc.Ecdsa;
		}
		return hoc.Rsa;
	}

	/// <summary>
	/// Wraps base-64 values of GetPrime and GetModulus, each with its leading zero stripped, in
	/// table fragments, then deletes matches of a table pattern. Any exception yields null.
	/// </summary>
	private static string ToKeyXml(PrimeGroupParameters key)
	{
		try
		{
			StringBuilder stringBuilder = new StringBuilder(1024);
			stringBuilder.Append(StringTable.xjd(-301380576));
			stringBuilder.Append(StringTable.xjd(-301380588));
			stringBuilder.Append(Convert.ToBase64String(DerSignatureCodec.StripLeadingZero(key.GetPrime().cjlq())));
			stringBuilder.Append(StringTable.xjd(-301380604));
			stringBuilder.Append(StringTable.xjd(-301380501));
			stringBuilder.Append(Convert.ToBase64String(DerSignatureCodec.StripLeadingZero(key.GetModulus().cjlq())));
			stringBuilder.Append(StringTable.xjd(-301380518));
			stringBuilder.Append(StringTable.xjd(-301380536));
			return Regex.Replace(stringBuilder.ToString(), StringTable.xjd(-301380173), string.Empty);
		}
		catch (Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Same scheme with four values: busa, busb and busc from GetFormatKey, followed by GetValue.
	/// </summary>
	private static string ToKeyXml(DhPublicKey key)
	{
		try
		{
			StringBuilder stringBuilder = new StringBuilder(1024);
			DsaParameters2 parameters = key.GetFormatKey();
			stringBuilder.Append(StringTable.xjd(-301380178));
			stringBuilder.Append(StringTable.xjd(-301380206));
			stringBuilder.Append(Convert.ToBase64String(DerSignatureCodec.StripLeadingZero(parameters.busa().cjlq())));
			stringBuilder.Append(StringTable.xjd(-301380216));
			stringBuilder.Append(StringTable.xjd(-301380219));
			stringBuilder.Append(Convert.ToBase64String(DerSignatureCodec.StripLeadingZero(parameters.busb().cjlq())));
			stringBuilder.Append(StringTable.xjd(-301380109));
			stringBuilder.Append(StringTable.xjd(-301380120));
			stringBuilder.Append(Convert.ToBase64String(DerSignatureCodec.StripLeadingZero(parameters.busc().cjlq())));
			stringBuilder.Append(StringTable.xjd(-301380122));
			stringBuilder.Append(StringTable.xjd(-301380141));
			stringBuilder.Append(Convert.ToBase64String(DerSignatureCodec.StripLeadingZero(key.GetValue().cjlq())));
			stringBuilder.Append(StringTable.xjd(-301380151));
			stringBuilder.Append(StringTable.xjd(-301380154));
			return Regex.Replace(stringBuilder.ToString(), StringTable.xjd(-301380173), string.Empty);
		}
		catch (Exception)
		{
			return null;
		}
	}
}
