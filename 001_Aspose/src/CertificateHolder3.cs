/*
 * Parses a container from a byte array or stream and keeps the parts read from it. The constructor
 * consumes PkcsStore in a fixed order: first an optional issuer pair, then a Chain, then a reader
 * that supplies the certificate and a single-use stream, which together with the chain produces
 * Session. The private key is read later, on the first GetPrivateKey call, from where the
 * constructor left PkcsStore.
 */
using System.Diagnostics;
using System.IO;

internal sealed class CertificateHolder3 : ContainerReaderBase
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ExternalLinks Session;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal ValueCursor PkcsStore;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private FunctionWrapper certificate;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private KeyedEntries privateKey;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool privateKeyPending;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private SourceWrapper2 issuer;

	public CertificateHolder3(byte[] data)
		: this(new MemoryStream(data, writable: false))
	{
	}

	public CertificateHolder3(Stream stream)
		: base(stream)
	{
		privateKeyPending = true;
		PkcsStore = new ValueCursor((AlgorithmInfo)(object)(auju.atjr(16)));
		PairExpression pair = PkcsStore.TakeNextObject();
		issuer = ((pair != null) ? new SourceWrapper2(pair) : null);
		Chain chain = Chain.bboa((object)PkcsStore.TakeObject().Open());
		hgb reader = PkcsStore.TakeReader();
		certificate = reader.bhli();
		IStreamOpener opener = new SingleUseStream(((IReadableSource)(object)reader.bhlh(4)).OpenRead());
		ISourcedValue source = new gel.gen(certificate, opener);
		Session = gel.bbmd(chain, source);
	}

	public FunctionWrapper GetCertificate()
	{
		return certificate;
	}

	public string GetSubjectName()
	{
		return certificate.GetExpression().aush();
	}

	public BinaryObject GetPublicKey()
	{
		return certificate.GetParent()?.Open();
	}

	public SourceWrapper2 GetIssuer()
	{
		return issuer;
	}

	public ExternalLinks GetCipherParams()
	{
		return Session;
	}

	public KeyedEntries GetPrivateKey()
	{
		if (privateKey == null && privateKeyPending)
		{
			cvz collection = PkcsStore.TakeCollection();
			// Cleared before reading, so a missing key is looked for only once; a key that is
			// found stays cached in privateKey.
			privateKeyPending = false;
			if (collection != null)
			{
				privateKey = ConversionHelpers.ReadCollection(collection);
			}
		}
		return privateKey;
	}
}
