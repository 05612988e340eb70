/*
 * Wraps a signed-data structure made of an outer content wrapper, the signed data block inside it,
 * and either the signed content or a map of precomputed digests. Byte and stream constructors
 * decode their input first, then chain to the overloads that take the decoded wrapper, and those
 * overloads parse the block with ParseSignedData. Signer infos are built lazily from the block's
 * signer list and then cached. The static With methods leave the given instance unchanged: each
 * builds a new SignedDataBlock and passes it to the private constructor, which rewraps it under
 * the old content type and shares the old content and signer store.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class CmsSignedPackage
{
	/// <summary>
	/// Outer wrapper; GetSignedContent returns it and GetContentBytes encodes it.
	/// </summary>
	private readonly SequenceWrapper3 contentInfo;

	private readonly SignedDataBlock signedData;

	/// <summary>
	/// Content the signatures cover; null when the encapsulated content is absent or when digests
	/// are supplied instead.
	/// </summary>
	private readonly IStreamConsumer signedContent;

	/// <summary>
	/// Digests keyed by the string each signer's expression yields through aush(); only the digests
	/// constructor sets it.
	/// </summary>
	private readonly IDictionary<string, byte[]> hashes;

	/// <summary>
	/// Filled lazily by GetSignerInfos; it is the one field that is not readonly, so that it can be
	/// cached after construction.
	/// </summary>
	private PartCollection signerInfos;

	/// <summary>
	/// Used by the With methods: wraps the new block under the given content type and reuses the
	/// source package's content and signer store.
	/// </summary>
	private CmsSignedPackage(ObjectIdentifier contentType, SignedDataBlock data, IStreamConsumer content, PartCollection signers)
	{
		contentInfo = new SequenceWrapper3(contentType, data);
		signedData = data;
		signedContent = content;
		// Copies built here carry no digest map, so any signer infos they build later take the
		// path that binds signers to content.
		hashes = null;
		signerInfos = signers;
	}

	/// <summary>
	/// Decodes the bytes with ConversionHelpers.aabo and continues in the single-argument wrapper
	/// overload.
	/// </summary>
	public CmsSignedPackage(byte[] encoded)
		: this(ConversionHelpers.aabo(encoded))
	{
	}

	[Obsolete("Use 'CmsSignedData(CmsTypedData, byte[])' instead")]
	public CmsSignedPackage(IStreamConsumer content, byte[] encoded)
		: this(content, ConversionHelpers.aabo(encoded))
	{
	}

	public CmsSignedPackage(ContainerStream content, byte[] encoded)
		: this(content, ConversionHelpers.aabo(encoded))
	{
	}

	public CmsSignedPackage(IDictionary<string, byte[]> digests, byte[] encoded)
		: this(digests, ConversionHelpers.aabo(encoded))
	{
	}

	[Obsolete("Use 'CmsSignedData(CmsTypedData, Stream)' instead")]
	public CmsSignedPackage(IStreamConsumer content, System.IO.Stream input)
		: this(content, ConversionHelpers.aabo(input))
	{
	}

	public CmsSignedPackage(ContainerStream content, System.IO.Stream input)
		: this(content, ConversionHelpers.aabo(input))
	{
	}

	public CmsSignedPackage(System.IO.Stream input)
		: this(ConversionHelpers.aabo(input))
	{
	}

	/// <summary>
	/// Unlike the ContainerStream overload, this one stores content without a null check.
	/// </summary>
	[Obsolete("Use 'CmsSignedData(CmsTypedData, ContentInfo)' instead")]
	public CmsSignedPackage(IStreamConsumer content, SequenceWrapper3 info)
	{
		contentInfo = info ?? throw new ArgumentNullException(StringTable.xjd(-301765811));
		signedData = ParseSignedData(info);
		hashes = null;
		signedContent = content;
	}

	public CmsSignedPackage(ContainerStream content, SequenceWrapper3 info)
	{
		if (content == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301766470));
		}
		contentInfo = info ?? throw new ArgumentNullException(StringTable.xjd(-301766473));
		signedData = ParseSignedData(info);
		hashes = null;
		signedContent = content;
	}

	/// <summary>
	/// When digests are given, GetSignerInfos matches each signer to a digest instead of binding it
	/// to content.
	/// </summary>
	public CmsSignedPackage(IDictionary<string, byte[]> digests, SequenceWrapper3 info)
	{
		contentInfo = info ?? throw new ArgumentNullException(StringTable.xjd(-301766484));
		signedData = ParseSignedData(info);
		signedContent = null;
		hashes = digests;
	}

	/// <summary>
	/// Recovers the content from the block itself. No content leaves signedContent null, a
	/// BodyBlock is wrapped with its annh() value, and anything else is wrapped as a ContentPart;
	/// each wrapper also takes the encapsulated content type.
	/// </summary>
	public CmsSignedPackage(SequenceWrapper3 info)
	{
		contentInfo = info ?? throw new ArgumentNullException(StringTable.xjd(-301766503));
		signedData = ParseSignedData(info);
		SequenceWrapper3 encapsulated = signedData.bsnw();
		WritableContent content = encapsulated.GetFallback();
		if (content == null)
		{
			signedContent = null;
		}
		else if (content is BodyBlock body)
		{
			signedContent = new RsaSignerInfo(encapsulated.GetSource(), body.annh());
		}
		else
		{
			signedContent = new ContentPart(encapsulated.GetSource(), content);
		}
	}

	/// <summary>
	/// Keeps every part of the block except the version, which is re-encoded from the given int.
	/// </summary>
	public CmsSignedPackage WithVersion(int version)
	{
		SignedDataBlock data = signedData;
		SignedDataBlock updated = new SignedDataBlock(Asn1Integer.axft(version), data.bsnv(), data.bsnw(), data.bsnx(), data.bsny(), data.bsnz());
		return new CmsSignedPackage(contentInfo.GetSource(), updated, signedContent, signerInfos);
	}

	public SequenceWrapper3 GetSignedContent()
	{
		return contentInfo;
	}

	public IMatchEnumerable<CertificateWrapper2> GetCertificates()
	{
		return MemberNameMap.bymh(GetSignedData().bsnx());
	}

	public IMatchEnumerable<DataSource> GetCrls()
	{
		return MemberNameMap.bymi(GetSignedData().bsnx());
	}

	public IMatchEnumerable<CellReference2> GetAttributeCertificates()
	{
		return MemberNameMap.bymj(GetSignedData().bsny());
	}

	public byte[] GetContentBytes()
	{
		return contentInfo.ToBytes();
	}

	public byte[] GetContentBytesFor(string encoding)
	{
		return contentInfo.ToBytesOf(encoding);
	}

	public IMatchEnumerable<WritableContent> GetSignersFor(ObjectIdentifier contentType)
	{
		return MemberNameMap.bymh(signedData.bsny(), contentType);
	}

	/// <summary>
	/// Walks the block's signer list once and caches the result, so later changes to hashes are not
	/// seen. Without digests, each signer is bound to the content type and to signedContent. With
	/// digests, a signer whose key is missing throws InvalidOperationException and nothing is
	/// cached.
	/// </summary>
	public PartCollection GetSignerInfos()
	{
		if (signerInfos == null)
		{
			List<BindingSource> list = new List<BindingSource>();
			foreach (WritableContent item in GetSignedData().bsnz())
			{
				DataFieldDescriptor signerInfo = DataFieldDescriptor.FromObject(item);
				ObjectIdentifier contentType = GetSignedData().bsnw().GetSource();
				if (hashes == null)
				{
					list.Add(new BindingSource(signerInfo, contentType, GetCertificate(), null));
					continue;
				}
				if (hashes.TryGetValue(signerInfo.GetSource().GetExpression().aush(), out var hash))
				{
					list.Add(new BindingSource(signerInfo, contentType, null, hash));
					continue;
				}
				throw new InvalidOperationException();
			}
			signerInfos = new PartCollection(list);
		}
		return signerInfos;
	}

	/// <summary>
	/// True only when there is no encapsulated content and the signer list walked by GetSignerInfos
	/// is empty; HasCertificatesOnly differs only in requiring that list to be non-empty.
	/// </summary>
	public bool IsEmpty()
	{
		SignedDataBlock data = signedData;
		return data.bsnw().GetFallback() == null && data.bsnz().Count == 0;
	}

	public bool HasCertificatesOnly()
	{
		SignedDataBlock data = signedData;
		return data.bsnw().GetFallback() == null && data.bsnz().Count > 0;
	}

	public IStreamConsumer GetCertificate()
	{
		return signedContent;
	}

	public ObjectIdentifier GetDigestAlgorithmId()
	{
		return GetSignedData().bsnw().GetSource();
	}

	public SignedDataBlock GetSignedData()
	{
		return signedData;
	}

	public int GetVersionNumber()
	{
		return GetSignedData().bsnu().axfx();
	}

	public static CmsSignedPackage WithCertificateStore(CmsSignedPackage solution, FunctionWrapper attribute)
	{
		return WithCertificateStoreAndProvider(solution, attribute, FormatRegistry.Instance);
	}

	/// <summary>
	/// Returns the same instance when the UniqueItemCollection, built with the given resolver,
	/// already holds the algorithm. Otherwise only the first part of the block changes, and the
	/// bool passed to Materialize follows whether the existing first part is a Converter2.
	/// </summary>
	public static CmsSignedPackage WithCertificateStoreAndProvider(CmsSignedPackage solution, FunctionWrapper attribute, IResolver algorithmIdentifierFactory)
	{
		UniqueItemCollection collection = new UniqueItemCollection(algorithmIdentifierFactory);
		collection.AddRange(solution.GetDigestAlgorithms());
		if (!collection.AddIfNew(attribute))
		{
			return solution;
		}
		SignedDataBlock data = solution.GetSignedData();
		SignedDataBlock updated = new SignedDataBlock(collection.Materialize(!(data.bsnv() is Converter2)), data.bsnw(), data.bsnx(), data.bsny(), data.bsnz());
		return new CmsSignedPackage(solution.GetSignedContent().GetSource(), updated, solution.signedContent, solution.signerInfos);
	}

	public static CmsSignedPackage WithSignerInfos(CmsSignedPackage solution, PartCollection signerInformationStore)
	{
		return WithSignerInfosAndProvider(solution, signerInformationStore, FormatRegistry.Instance);
	}

	public static CmsSignedPackage WithSignerInfosAndProvider(CmsSignedPackage solution, PartCollection signerInformationStore, IResolver baseAlgorithmIdentifierFactory)
	{
		// The current digest algorithms reach this step only through the wrapped resolver; the
		// loop below feeds each new signer to the collection through WriteTreeNodes.
		baseAlgorithmIdentifierFactory = new MappedProvider(baseAlgorithmIdentifierFactory, solution.GetDigestAlgorithms());
		UniqueItemCollection collection = new UniqueItemCollection(baseAlgorithmIdentifierFactory);
		List<BindingSource> list = signerInformationStore.badj();
		List<DataFieldDescriptor> list2 = new List<DataFieldDescriptor>(list.Count);
		foreach (BindingSource signer in list)
		{
			ConversionHelpers.WriteTreeNodes(collection, signer);
			list2.Add(signer.liv());
		}
		SignedDataBlock data = solution.GetSignedData();
		Chain digestAlgorithms = collection.Materialize(!(data.bsnv() is Converter2));
		// Both the digest algorithms and the signer list are replaced rather than merged; each
		// Converter2 check looks at the existing part being replaced.
		Chain signers = ConversionHelpers.SelectGey(list2, false, !(data.bsnz() is Converter2));
		SignedDataBlock updated = new SignedDataBlock(digestAlgorithms, data.bsnw(), data.bsnx(), data.bsny(), signers);
		// The store passed in becomes the copy's cached signer infos.
		return new CmsSignedPackage(solution.GetSignedContent().GetSource(), updated, solution.signedContent, signerInformationStore);
	}

	public static CmsSignedPackage WithCertificatesAndCrls(CmsSignedPackage solution, IMatchEnumerable<DataSource> certificates, IMatchEnumerable<CellReference2> crls)
	{
		return WithAllStores(solution, certificates, crls, null, null);
	}

	public static CmsSignedPackage CmsSignedPackage2(CmsSignedPackage solution, IMatchEnumerable<DataSource> certificates, IMatchEnumerable<CellReference2> crls, IMatchEnumerable<CertificateWrapper2> otherCertificates)
	{
		return WithAllStores(solution, certificates, crls, otherCertificates, null);
	}

	/// <summary>
	/// Certificates and CRLs are replaced rather than merged, so the block's existing third and
	/// fourth parts are dropped. Each pair of sources is pooled in order, first argument first, and
	/// a null or empty pool leaves its part null; passing null for both sources of a part therefore
	/// clears it.
	/// </summary>
	public static CmsSignedPackage WithAllStores(CmsSignedPackage jcePkcs7SignerInfo_Solution, IMatchEnumerable<DataSource> addDigestAlgorithmCertificates, IMatchEnumerable<CellReference2> addDigestAlgorithmCRLs, IMatchEnumerable<CertificateWrapper2> addNoneDigestAlgorithmCertificates, IMatchEnumerable<ShapeItem> addNoneDigestAlgorithmCRLs)
	{
		Chain certificates = null;
		Chain crls = null;
		if (addDigestAlgorithmCertificates != null || addNoneDigestAlgorithmCertificates != null)
		{
			List<WritableContent> list = new List<WritableContent>();
			if (addDigestAlgorithmCertificates != null)
			{
				ConversionHelpers.AddAqfCollection(list, addDigestAlgorithmCertificates);
			}
			if (addNoneDigestAlgorithmCertificates != null)
			{
				ConversionHelpers.AddAqfCollection(list, addNoneDigestAlgorithmCertificates);
			}
			Chain collectedCertificates = ConversionHelpers.ToGeyDefault(list);
			if (collectedCertificates.Count > 0)
			{
				certificates = collectedCertificates;
			}
		}
		if (addDigestAlgorithmCRLs != null || addNoneDigestAlgorithmCRLs != null)
		{
			List<WritableContent> list2 = new List<WritableContent>();
			if (addDigestAlgorithmCRLs != null)
			{
				ConversionHelpers.AddAqfCollection(list2, addDigestAlgorithmCRLs);
			}
			if (addNoneDigestAlgorithmCRLs != null)
			{
				ConversionHelpers.AddAqfCollection(list2, addNoneDigestAlgorithmCRLs);
			}
			Chain collectedCrls = ConversionHelpers.ToGeyDefault(list2);
			if (collectedCrls.Count > 0)
			{
				crls = collectedCrls;
			}
		}
		SignedDataBlock data = jcePkcs7SignerInfo_Solution.GetSignedData();
		SignedDataBlock updated = new SignedDataBlock(data.bsnv(), data.bsnw(), certificates, crls, data.bsnz());
		return new CmsSignedPackage(jcePkcs7SignerInfo_Solution.GetSignedContent().GetSource(), updated, jcePkcs7SignerInfo_Solution.signedContent, jcePkcs7SignerInfo_Solution.signerInfos);
	}

	private sealed partial class MappedProvider : IResolver
	{
		private readonly IResolver baseProvider;

		private readonly Dictionary<ObjectIdentifier, FunctionWrapper> digestAlgorithms;

		/// <summary>
		/// Both arguments are required, and a null in either throws ArgumentNullException; the
		/// algorithms become a lookup map keyed by ObjectIdentifier.
		/// </summary>
		internal MappedProvider(IResolver provider, IEnumerable<FunctionWrapper> algorithms)
		{
			baseProvider = provider ?? throw new ArgumentNullException(StringTable.xjd(-301765797));
			digestAlgorithms = BuildAlgorithmMap(algorithms ?? throw new ArgumentNullException(StringTable.xjd(-301765808)));
		}
	}
}
