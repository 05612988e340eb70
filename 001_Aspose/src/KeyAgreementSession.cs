/*
 * Wraps one key for each recipient by key agreement and builds the recipient info from the
 * results. The setters must first supply the agreement and wrap algorithm identifiers, the
 * sender's key material and, if needed, a nonce. Handle then derives a secret per recipient from
 * the sender's private key and that recipient's key. It sizes the secret for the wrap algorithm
 * and wraps the bytes from its first argument. For agreement algorithms in one type set, an
 * ephemeral pair is generated and combined with the static private key, and its public key and the
 * nonce go out as extra keying material.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal sealed class KeyAgreementSession : FactoryBase2
{
	/// <summary>
	/// Kept in step with recipientKeys by index; both constructors add one entry to each list per
	/// recipient.
	/// </summary>
	private readonly List<RecipientEntry> recipients;

	private readonly List<FlagOperand> recipientKeys;

	private ObjectIdentifier mainKey;

	private ObjectIdentifier peerKey;

	private OperandPair keyMaterial;

	private byte[] nonce;

	internal KeyAgreementSession(IEnumerable<DataSource> c)
	{
		recipients = new List<RecipientEntry>();
		recipientKeys = new List<FlagOperand>();
		foreach (DataSource item in c)
		{
			recipients.Add(new RecipientEntry(ConversionHelpers.ConvertAzxToAdk(item)));
			recipientKeys.Add(item.xmf());
		}
	}

	internal KeyAgreementSession(byte[] c, FlagOperand e)
	{
		recipients = new List<RecipientEntry>();
		recipientKeys = new List<FlagOperand>();
		recipients.Add(new RecipientEntry(new SignedContent(c)));
		recipientKeys.Add(e);
	}

	internal void SetMainKey(ObjectIdentifier c)
	{
		mainKey = c;
	}

	internal void SetPeerKey(ObjectIdentifier c)
	{
		peerKey = c;
	}

	internal void SetKeyMaterial(OperandPair c)
	{
		keyMaterial = c;
	}

	/// <summary>
	/// Read only by Handle's ephemeral branch.
	/// </summary>
	internal void SetNonce(byte[] c)
	{
		nonce = ArrayCopier.acrp(c);
	}

	public EncryptionResult Handle(ByteBuffer9 c, RandomSource3 e)
	{
		// The returned random source is used for ephemeral generation, every agreement and the
		// wrapper.
		e = QueryFactory.Create(e);
		byte[] content = c.pjv();
		FlagOperand left = keyMaterial.GetLeft();
		CipherParameters senderKey = keyMaterial.GetRight();
		CipherStream3 cipherStream;
		try
		{
			cipherStream = new CipherStream3(BuildKeyInfo(left));
		}
		catch (IOException ex)
		{
			throw new CustomException(StringTable.xjd(-301767701) + ex);
		}
		WritableContent parameters = null;
		// Only these wrap algorithms get ByteBufferFactory.Instance as parameters; all others get
		// null.
		if (ConversionHelpers.IsInFirstTypeSet(peerKey) || ChartRecordKeys.ChartKey078.IsSameAs(peerKey))
		{
			parameters = ByteBufferFactory.Instance;
		}
		FunctionWrapper peerAlgorithm = new FunctionWrapper(peerKey, parameters);
		FunctionWrapper keyAlgorithm = new FunctionWrapper(mainKey, peerAlgorithm);
		bool num = ConversionHelpers.IsInFourthTypeSet(mainKey);
		OperandPair ephemeral = null;
		BodyBlock val = null;
		if (num)
		{
			try
			{
				IScopeHolder holder = PivotSourceCodes.CreateReader(mainKey);
				holder.SetScope((RecordBase3)((NamedReference)left).bhkx(e));
				ephemeral = holder.Scope();
				fcz keyInfo = BuildKeyInfo(ephemeral.GetLeft());
				BigIntegerValue nonceValue = BigIntegerValue.bbqy(nonce);
				val = new BigIntegerValue((WritableContent)new jpf(keyInfo, nonceValue));
				// From here on every agreement uses the static private key together with the
				// ephemeral pair.
				senderKey = new EcKeyParameters2((EcDomain)senderKey, (EcDomain)ephemeral.GetRight(), (NamedReference)ephemeral.GetLeft());
			}
			catch (Exception ex2)
			{
				throw new CustomException(StringTable.xjd(-301767738) + ex2);
			}
		}
		// Checked only after any ephemeral pair is made.
		if (this.recipients.Count < 1)
		{
			throw new ProcessingException7(StringTable.xjd(-301767821));
		}
		Asn1Vector vector = new Asn1Vector(this.recipients.Count);
		for (int i = 0; i < this.recipients.Count; i++)
		{
			RecipientEntry obj = this.recipients[i];
			CipherParameters recipientKey = this.recipientKeys[i];
			if (num)
			{
				// In ephemeral mode the recipient's single key fills both members of the pair.
				recipientKey = new FieldPair((NamedReference)recipientKey, (NamedReference)recipientKey);
			}
			// A fresh agreement object is made for each recipient.
			IBigValueStore agreement = hih.GetByIdentifier(mainKey, peerKey);
			agreement.Assign(new CipherAlgorithm(senderKey, e));
			Org.BouncyCastle.Math.BigInteger secret = agreement.Derive(recipientKey);
			// The secret length in bytes is the code id divided by 8; a code id of 256 gives 32
			// bytes.
			int keyLength = PivotSourceCodes.GetCodeId(peerKey) / 8;
			byte[] secretBytes = KeyHelper.ToFixedLengthBytes(secret, keyLength);
			ByteBuffer9 wrapKey = KeyConverter2.akhe(peerKey, secretBytes);
			ghd wrapper = fym.azwi(peerKey);
			wrapper.Init(true, new CipherAlgorithm(wrapKey, e));
			BodyBlock wrapped = new BigIntegerValue(wrapper.Wrap(content, 0, content.Length));
			vector.aguv(new ReferencePair2(obj, wrapped));
		}
		Asn1Collection encryptedKeys = DerSequence.btpp(vector);
		// val stays null unless the ephemeral branch ran.
		return new EncryptionResult(new ihw(cipherStream, val, keyAlgorithm, encryptedKeys));
	}

	private static fcz BuildKeyInfo(FlagOperand c)
	{
		return BuildKeyInfo(EcPointEncoder.lbg(c));
	}

	private static fcz BuildKeyInfo(ValueWrapper c)
	{
		return new fcz(c.Source(), c.Inner());
	}
}
