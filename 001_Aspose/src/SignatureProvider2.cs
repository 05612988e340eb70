/*
 * AppendSigners builds one provider per entry of an ihw, each holding a key identifier and that
 * entry's encrypted key. OpenStream checks the supplied private key. Sign then resolves the
 * originator's public key, derives a wrap key by key agreement between it and the private key, and
 * transforms the stored encrypted key with that wrap key before OpenEntry opens the content.
 * Failures inside Sign surface as ProcessingException7.
 */
using System;
using System.Collections;
using Org.BouncyCastle.Math;
using System.IO;
using System.Collections.Generic;

internal sealed class SignatureProvider2 : ResourceBase
{
	private readonly ihw recipientInfo;
	private readonly BodyBlock encryptedKey;
	internal SignatureProvider2(ihw c, BinaryValueHolder e, BodyBlock g, ISourcedValue i) : base(c.bmxl(), i)
	{
		this.recipientInfo = c;
		this.Options = e;
		this.encryptedKey = g;
	}
	/// <summary>
	/// An IOException anywhere in the loop stops it and is rethrown as ArgumentException, leaving
	/// the providers added so far in c.
	/// </summary>
	internal static  void AppendSigners(IList<ResourceBase> c, ihw e, ISourcedValue g)
	{
		try
		{
			foreach (WritableContent entry in e.bmxm())
			{
				ReferencePair2 pair = ReferencePair2.FromObject(entry);
				RecipientEntry recipient = pair.GetFirst();
				ByteStreamSource source = recipient.abxs();
				BinaryValueHolder keyId = new BinaryValueHolder();
				// The key identifier comes from the source's two values when a source exists, and
				// otherwise from the bytes of abxt().ycg().
				if (source != null)
				{
					keyId.qrq(source.ryk());
					keyId.qrq(source.rym().axfv());
				}
				else
				{
					keyId.qrz(recipient.abxt().ycg().ToBytesOf("0x34000000"));
				}
				c.Add(new SignatureProvider2(e, keyId, pair.GetSecond(), g));
			}
		}
		catch (IOException ex)
		{
			throw new ArgumentException("in", ex);
		}
	}
	private  FlagOperand GetOriginatorKey(FlagOperand c, CipherStream3 e)
	{
		fcz originatorKey = e.bfho();
		// An originator key present in e is combined with c through ResolvePublicKey.
		if (originatorKey != null)
		{
			return ResolvePublicKey(c, originatorKey);
		}
		PivotKey keyId = new PivotKey();
		ByteStreamSource source = e.bfhn();
		if (source != null)
		{
			keyId.qrq(source.ryk());
			keyId.qrq(source.rym().axfv());
		}
		else
		{
			keyId.qrz(e.bfhp().ToBytesOf("0x34000000"));
		}
		return this.GetPublicKeyFromKeyId(keyId);
	}
	private static  FlagOperand ResolvePublicKey(FlagOperand c, fcz e)
	{
		return KeyParser.bmdg(new ValueWrapper(SignatureHelper.Sign(c).bbge(), e.avxz()));
	}

	private  FlagOperand GetPublicKeyFromKeyId(PivotKey c)
	{
		throw new ProcessingException7("");
	}
	private static ByteBuffer9 CalculateAgreedWrapKey(FunctionWrapper c, FunctionWrapper e, FlagOperand g, BodyBlock i, FlagOperand o)
	{
		ObjectIdentifier agreementAlgorithm = c.GetExpression();
		CipherParameters publicKey = g;
		CipherParameters privateKey = o;
		// For agreement algorithms in this set, the public key built from the key material in i is
		// paired with g, and o fills both slots of an EcKeyParameters2.
		if (ConversionHelpers.IsInFourthTypeSet(agreementAlgorithm))
		{
			jpf keyMaterial = jpf.buef(i.annh());
			FlagOperand ephemeralKey = ResolvePublicKey(o, keyMaterial.buef());
			publicKey = new FieldPair((NamedReference)publicKey, (NamedReference)ephemeralKey);
			privateKey = new EcKeyParameters2((EcDomain)privateKey, (EcDomain)privateKey);
		}
		ObjectIdentifier wrapAlgorithm = e.GetExpression();
		IBigValueStore agreement = hih.GetByIdentifier(agreementAlgorithm, wrapAlgorithm);
		agreement.Assign(privateKey);
		BigInteger agreedValue = agreement.Derive(publicKey);
		// The agreed value is written into GetCodeId(wrapAlgorithm) / 8 bytes, for example 32
		// bytes for a code of 256.
		int num = PivotSourceCodes.GetCodeId(wrapAlgorithm) / 8;
		byte[] buffer = KeyHelper.ToFixedLengthBytes(agreedValue, num);
		return KeyConverter2.akhe(wrapAlgorithm, buffer);
	}
	private  ByteBuffer9 UnwrapKey(ObjectIdentifier c, ByteBuffer9 e)
	{
		byte[] array = this.encryptedKey.annh();
		ghd wrapper = fym.azwi(c);
		// The wrapper is initialised with false and the agreed key, then transforms the whole
		// encrypted key in one call.
		wrapper.Init(false, e);
		byte[] array2 = wrapper.TransformBlock(array, 0, array.Length);
		return KeyConverter2.akhe(this.GetPackagePath(), array2);
	}
	internal  ByteBuffer9 Sign(FlagOperand c)
	{
		try
		{
			FunctionWrapper wrapAlgorithm = FunctionWrapper.Wrap((object)this.Document.GetParent());
			FlagOperand senderKey = this.GetOriginatorKey(c, this.recipientInfo.bmxj());
			ByteBuffer9 agreedKey = SignatureProvider2.CalculateAgreedWrapKey(this.Document, wrapAlgorithm, senderKey, this.recipientInfo.bmxk(), c);
			ObjectIdentifier wrapOid = wrapAlgorithm.GetExpression();
			return this.UnwrapKey(wrapOid, agreedKey);
		}
		catch (EncodeException ex)
		{
			throw new ProcessingException7("", ex);
		}
		catch (CustomException ex)
		{
			throw new ProcessingException7("", ex);
		}
		catch (Exception ex)
		{
			throw new ProcessingException7("", ex);
		}
	}
	public override Asn1EncodingStream OpenStream(CipherParameters c)
	{
		FlagOperand key = c as FlagOperand;
		if (key == null)
		{
			throw new ArgumentException("", "");
		}
		// A key that is not a FlagOperand, or whose flag is false, is refused before any
		// derivation.
		if (!key.GetFlag())
		{
			throw new ArgumentException("", "");
		}
		ByteBuffer9 encryptedKey = this.Sign(key);
		return this.OpenEntry(encryptedKey);
	}
}
