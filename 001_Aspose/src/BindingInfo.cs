/*
 * Wraps a signed package that must carry exactly one signer, gives access to its signer data,
 * certificates and revocation lists, and checks a candidate certificate through Verify. The
 * constructor rejects an unexpected digest algorithm id. It then builds a descriptor from the
 * package certificate and reads a signing-certificate identifier from a signed attribute. Verify
 * compares that identifier with the candidate before running the time and signer checks.
 * ProcessingException7 raised in either path is rethrown as KeyNotFoundException.
 */
using System;
using System.Collections.Generic;

internal sealed class BindingInfo
{
	private readonly CmsSignedPackage package;

	private readonly BindingSource source;

	private readonly BindingDescriptor descriptor;

	private readonly kcu certificateId;

	public BindingInfo(SequenceWrapper3 A_0)
		: this(new CmsSignedPackage(A_0))
	{
	}

	public BindingInfo(CmsSignedPackage A_0)
	{
		package = A_0;
		if (!ChartRecordKeys.ChartKey097.IsSameAs((BinaryObject)package.GetDigestAlgorithmId()))
		{
			throw new BindingException(StringTable.xjd(-301660889));
		}
		IList<BindingSource> list = package.GetSignerInfos().badg();
		// Exactly one signer is allowed; zero or several raise ArgumentException with the count in
		// the message.
		if (list.Count != 1)
		{
			throw new ArgumentException(StringTable.xjd(-301660816) + list.Count + StringTable.xjd(-301660842));
		}
		source = list[0];
		try
		{
			CertificateBody certificateBody = CertificateBody.FromObject(ConversionHelpers.ConvertAzxToAdk(package.GetCertificate()));
			descriptor = new BindingDescriptor(certificateBody);
			// ChartKey117 is looked up first and ChartKey116 only as a fallback. If neither
			// attribute is present, construction fails with BindingException.
			if (source.liu().TryGetFirst(ChartRecordKeys.ChartKey117, out ConnectorPair pair))
			{
				gcp signingCertificate = gcp.bawy(pair.GetSecond()[0]);
				certificateId = kcu.bxhb(signingCertificate.bawy()[0]);
			}
			else
			{
				if (!source.liu().TryGetFirst(ChartRecordKeys.ChartKey116, out ConnectorPair pair2))
				{
					throw new BindingException(StringTable.xjd(-301655406));
				}
				ExpressionWrapper2 wrapper = ExpressionWrapper2.Wrap(pair2.GetSecond()[0]);
				certificateId = kcu.bxhb(CertificateHolder2.FromObject(wrapper.lxp()[0]));
			}
		}
		catch (ProcessingException7 ex)
		{
			throw new KeyNotFoundException(ex.Message, ex.InnerException);
		}
	}

	public BindingDescriptor GetVerifier()
	{
		return descriptor;
	}

	public EquatableKey GetDigestInfo()
	{
		return source.lik();
	}

	public KeyedEntries GetSignedAttributes()
	{
		return source.liu();
	}

	public KeyedEntries GetUnsignedAttributes()
	{
		return source.lix();
	}

	public IMatchEnumerable<CertificateWrapper2> GetCertificates()
	{
		return package.GetCertificates();
	}

	public IMatchEnumerable<DataSource> GetCrls()
	{
		return package.GetCrls();
	}

	public IMatchEnumerable<CellReference2> GetOcspResponses()
	{
		return package.GetAttributeCertificates();
	}

	public void Verify(DataSource A_0)
	{
		try
		{
			// The value BinaryHelper.kyx computes from the identifier's bxhb() data and the
			// candidate's canonical bytes must equal the identifier's bxhc() bytes, or a
			// BindingException is raised.
			byte[] x = BinaryHelper.kyx(certificateId.bxhb().audc(), A_0.CopyCanonicalBytes());
			if (!ArrayCopier.acrq(certificateId.bxhc().annh(), x))
			{
				throw new BindingException(StringTable.xjd(-301655344));
			}
			AlgorithmParams algorithmParams = certificateId.bxhe();
			// These checks run only when the identifier carries algorithm params. The candidate's
			// format must match the secondary value, and one of the primary entries must match the
			// candidate's style.
			if (algorithmParams != null)
			{
				BoundRangeWrapper token = A_0.Token();
				if (!algorithmParams.GetSecondary().IsSameAs((BinaryObject)token.GetFormat()))
				{
					throw new BindingException(StringTable.xjd(-301655515));
				}
				if (!HasMatchingEntry(algorithmParams.GetPrimary(), token.GetStyle()))
				{
					throw new BindingException(StringTable.xjd(-301655464));
				}
			}
			KeySizeTable.amut(A_0);
			if (!A_0.IsValidAt(descriptor.bwdk()))
			{
				throw new BindingException(StringTable.xjd(-301655141));
			}
			if (!source.lii(A_0))
			{
				throw new BindingException(StringTable.xjd(-301655058));
			}
		}
		catch (ProcessingException7 ex) when (ex.InnerException != null)
		{
			throw new KeyNotFoundException(ex.Message, ex.InnerException);
		}
		catch (ProcessingException7 ex2)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301655238) + ex2, (Exception)ex2);
		}
		catch (TextException ex3)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301655252) + ex3, (Exception)ex3);
		}
		catch (EncodeException ex4)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301655291) + ex4.Message, (Exception)ex4);
		}
	}

	public CmsSignedPackage GetSource()
	{
		return package;
	}

	public byte[] GetContent()
	{
		return package.GetContentBytesFor(StringTable.xjd(-301979986));
	}

	public byte[] GetNamedContent(string A_0)
	{
		return package.GetContentBytesFor(A_0);
	}

	/// <summary>
	/// Only entries with type code 4 are considered. Their values are compared ignoring order, and
	/// the first match returns true.
	/// </summary>
	private static bool HasMatchingEntry(ElementCollection3 A_0, ConfigDefaults A_1)
	{
		foreach (ByteBuffer7 current in A_0.ToArray())
		{
			if (4 == current.GetTypeCode() && ConfigDefaults.FromSource(current.GetValue()).EqualsUnordered(A_1))
			{
				return true;
			}
		}
		return false;
	}
}
