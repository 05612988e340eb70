/*
 * Wraps a CertificateEntry and a resolver. The accessors pass straight through to the entry, and
 * Verify compares a blob loaded through the resolver with bytes taken from the entry.
 */
using Org.BouncyCastle.Math;

internal sealed class DigestAlgorithmEntry
{
	private readonly IResolver digestFinder;

	private readonly CertificateEntry signerFactory;

	/// <summary>
	/// Accepts a ThemeResolver and forwards it, cast to IResolver, to the main constructor.
	/// </summary>
	[System.Obsolete("Use constructor taking 'IDigestAlgorithmFinder' instead")]

	public DigestAlgorithmEntry(ThemeResolver digestFinder, CertificateEntry signerFactory) : this((IResolver)digestFinder, signerFactory)
	{
	}

	public DigestAlgorithmEntry(IResolver digestFinder, CertificateEntry signerFactory)
	{
		this.digestFinder = digestFinder;
		this.signerFactory = signerFactory;
	}

	public AttributeWrapper GetAlgorithm()
	{
		return signerFactory.ahci();
	}

	public Asn1Integer GetKeyParameters()
	{
		return signerFactory.ahch();
	}

	public BigInteger GetCurveOrder()
	{
		return signerFactory.ahch().axfv();
	}

	public bool Verify(DataSource pbeKeySpec)
	{
		return Verify(new Asn1Tag(pbeKeySpec.Token()), pbeKeySpec.PolicyIdentifier());
	}

	/// <summary>
	/// The blob comes from ContentLoader.LoadBlob over both arguments and the resolver. The result
	/// is whatever ArrayCopier.acrq reports for it against signerFactory.ahcg().annh().
	/// </summary>
	public bool Verify(Asn1Tag fips186KeySpec, FunctionWrapper algKeySpec)
	{

		byte[] keyRaw = ContentLoader.LoadBlob(fips186KeySpec, algKeySpec, digestFinder);
		return ArrayCopier.acrq(signerFactory.ahcg().annh(), keyRaw);

	}
}
