/*
 * Parses a signed container from a stream. The constructor reads the certificate, chain, signer
 * information and content through a CmsReader and builds the signature object at once. The
 * signature bytes and the two timestamp tables are read from the reader only when first requested,
 * then cached.
 */
using System.Diagnostics;
using System.IO;

internal sealed class SignedPackage : ContainerReaderBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ExternalLinks signature;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal CmsReader reader;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private FunctionWrapper signerInfo;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private byte[] signatureBytes;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private KeyedEntries primaryTimestamp;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private KeyedEntries secondaryTimestamp;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool primaryTimestampPending;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool secondaryTimestampPending;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SourceWrapper2 certificate;

	/// <summary>
	/// The byte array is wrapped in a read-only MemoryStream.
	/// </summary>
	public SignedPackage(byte[] data)
		: this(new MemoryStream(data, writable: false))
	{
	}

	public SignedPackage(Stream input)
		: base(input)
	{
		this.primaryTimestampPending = true;
		this.secondaryTimestampPending = true;
		this.reader = new CmsReader((AlgorithmInfo)AsnFactory.atjr(16));
		PairExpression pair = this.reader.bcwm();
		// The certificate stays null when the reader reports none.
		this.certificate = ((pair == null) ? null : new SourceWrapper2(pair));
		Chain chain = Chain.FromObject(this.reader.bcwn().Open());
		this.signerInfo = this.reader.bcwo();
		// The content stream is wrapped in a SingleUseStream before it is paired with the signer
		// information to build the signature.
		IStreamOpener opener = new SingleUseStream(((IReadableSource)this.reader.bcwq().atjr(4)).OpenRead());
		ISourcedValue source = new CipherNames.gem(this.signerInfo, opener);
		this.signature = CipherNames.bbmd(chain, source);
	}

	public SourceWrapper2 GetCertificate()
	{
		return this.certificate;
	}

	public FunctionWrapper GetSignerInfo()
	{
		return this.signerInfo;
	}

	public string GetDigestName()
	{
		return this.signerInfo.GetExpression().aush();
	}

	public BinaryObject GetPublicKey()
	{
		// Returns null when the signer information has no parent.
		return this.signerInfo.GetParent()?.Open();
	}

	public ExternalLinks GetSignature()
	{
		return this.signature;
	}

	public byte[] GetSignatureBytes()
	{
		if (this.signatureBytes == null)
		{
			// The primary timestamp is always read from the reader before the signature bytes are
			// fetched.
			this.GetPrimaryTimestamp();
			this.signatureBytes = this.reader.bcws().annh();
		}
		return ArrayCopier.acrp(this.signatureBytes);
	}

	public KeyedEntries GetPrimaryTimestamp()
	{
		// The pending flag is cleared whether or not a table exists, so a missing table is looked
		// up only once; later calls return null without touching the reader.
		if (this.primaryTimestamp == null && this.primaryTimestampPending)
		{
			ReferenceBase2 table = this.reader.bcwr();
			this.primaryTimestampPending = false;
			if (table != null)
			{
				this.primaryTimestamp = ConversionHelpers.ReadCollection(table);
			}
		}
		return this.primaryTimestamp;
	}

	public KeyedEntries GetSecondaryTimestamp()
	{
		// Same one-time lookup as the primary timestamp, with its own pending flag.
		if (this.secondaryTimestamp == null && this.secondaryTimestampPending)
		{
			ReferenceBase2 table = this.reader.bcwt();
			this.secondaryTimestampPending = false;
			if (table != null)
			{
				this.secondaryTimestamp = ConversionHelpers.ReadCollection(table);
			}
		}
		return this.secondaryTimestamp;
	}
}
