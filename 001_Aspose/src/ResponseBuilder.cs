/*
 * Builds responses that pair a DER status-info sequence with an optional token. Each Generate
 * checks the request against the accepted algorithm, policy and extension lists, sets Granted, and
 * asks the CertificateGenerator for a token. A BindingException in that path instead produces a
 * Rejection carrying the exception's fail bits and message, with no token. CreateError builds a
 * token-less response directly. Status texts and fail bits are instance fields that are never
 * cleared, so later responses from one builder also carry earlier texts and bits.
 */
using Org.BouncyCastle.Math;

internal sealed class ResponseBuilder
{
	/// <summary>
	/// Wraps the fail-info bits so they can be appended to the status sequence.
	/// </summary>
	internal sealed class FlagsExtension : ByteBuffer4
	{
		internal FlagsExtension(int flags)
			: base(flags)
		{
		}
	}

	private hnk status;

	private Asn1Vector statusTexts;

	private int failInfo;

	private CertificateGenerator generator;

	private System.Collections.Generic.IList<string> acceptedAlgorithms;

	private System.Collections.Generic.IList<string> acceptedPolicies;

	private System.Collections.Generic.IList<string> acceptedExtensions;

	public ResponseBuilder(CertificateGenerator generator, System.Collections.Generic.IList<string> acceptedAlgorithms)
		: this(generator, acceptedAlgorithms, null, null)
	{
	}

	public ResponseBuilder(CertificateGenerator generator, System.Collections.Generic.IList<string> acceptedAlgorithms, System.Collections.Generic.IList<string> acceptedPolicies)
		: this(generator, acceptedAlgorithms, acceptedPolicies, null)
	{
	}

	public ResponseBuilder(CertificateGenerator generator, System.Collections.Generic.IList<string> acceptedAlgorithms, System.Collections.Generic.IList<string> acceptedPolicies, System.Collections.Generic.IList<string> acceptedExtensions)
	{
		this.generator = generator;
		this.acceptedAlgorithms = acceptedAlgorithms;
		this.acceptedPolicies = acceptedPolicies;
		this.acceptedExtensions = acceptedExtensions;
		statusTexts = new Asn1Vector();
	}

	private void AddStatusText(string text)
	{
		statusTexts.aguv(new ByteString(text));
	}

	private void SetFailInfo(int info)
	{
		failInfo |= info;
	}

	private AttributeWrapper GetStatusInfo()
	{
		// The sequence always starts with the status integer. The texts follow only when there are
		// any, and the fail bits only when they are nonzero.
		Asn1Vector vector = new Asn1Vector(3);
		vector.aguv(Asn1Integer.axft((int)status));
		if (statusTexts.Count > 0)
		{
			vector.aguv(new ExtensionA(new DerSequence(statusTexts)));
		}
		if (failInfo != 0)
		{
			vector.aguv(new FlagsExtension(failInfo));
		}
		return AttributeWrapper.FromObject(new DerSequence(vector));
	}

	public CertificateHolder4 Generate(CertificateValidationRequest request, BigInteger serialNumber, System.Nullable<System.DateTime> genTime)
	{
		IdentifierPair pair;
		try
		{
			// A missing generation time throws BindingException with fail info 512, so it takes
			// the same rejection path as a request that fails ryo.
			if (!genTime.HasValue)
			{
				throw new BindingException(StringTable.xjd(-301661106), 512);
			}
			request.ryo(acceptedAlgorithms, acceptedPolicies, acceptedExtensions);
			status = hnk.Granted;
			AddStatusText(StringTable.xjd(-301660762));
			// Status info is encoded here, before the token exists, so it already holds Granted
			// and the success text.
			AttributeWrapper statusInfo = GetStatusInfo();
			SequenceWrapper3 token;
			try
			{
				token = generator.Generate(request, serialNumber, genTime.Value).abyf().ulz();
			}
			catch (System.IO.IOException ex)
			{
				// An IOException from token generation is wrapped in KeyNotFoundException, with
				// the original kept as the inner exception.
				throw new KeyNotFoundException(StringTable.xjd(-301660791), ex);
			}
			pair = new IdentifierPair(statusInfo, token);
		}
		catch (BindingException ex2)
		{
			// Texts accumulate, so when the success text was added before the failure, the
			// rejection carries it along with the exception message.
			status = hnk.Rejection;
			SetFailInfo(ex2.avyb());
			AddStatusText(ex2.Message);
			pair = new IdentifierPair(GetStatusInfo(), null);
		}
		try
		{
			return new CertificateHolder4(pair);
		}
		catch (System.IO.IOException ex3)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301660721), ex3);
		}
	}

	/// <summary>
	/// Follows the same flow as the first Generate, but the status text comes from the caller and
	/// the extensions go to GenerateWithExtensions.
	/// </summary>
	public CertificateHolder4 Generate(CertificateValidationRequest request, BigInteger serialNumber, System.Nullable<System.DateTime> genTime, string statusText, OrderedKeyMap extensions)
	{
		IdentifierPair pair;
		try
		{
			if (!genTime.HasValue)
			{
				throw new BindingException(StringTable.xjd(-301661106), 512);
			}
			request.ryo(acceptedAlgorithms, acceptedPolicies, acceptedExtensions);
			status = hnk.Granted;
			AddStatusText(statusText);
			AttributeWrapper statusInfo = GetStatusInfo();
			SequenceWrapper3 token;
			try
			{
				token = generator.GenerateWithExtensions(request, serialNumber, genTime.Value, extensions).abyf().ulz();
			}
			catch (System.IO.IOException ex)
			{
				throw new KeyNotFoundException(StringTable.xjd(-301660791), ex);
			}
			pair = new IdentifierPair(statusInfo, token);
		}
		catch (BindingException ex2)
		{
			status = hnk.Rejection;
			SetFailInfo(ex2.avyb());
			AddStatusText(ex2.Message);
			pair = new IdentifierPair(GetStatusInfo(), null);
		}
		try
		{
			return new CertificateHolder4(pair);
		}
		catch (System.IO.IOException ex3)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301660721), ex3);
		}
	}

	/// <summary>
	/// Sets the given status, ORs in the fail bits and adds the text when one is given. The request
	/// is not checked and no token is generated.
	/// </summary>
	public CertificateHolder4 CreateError(hnk errorStatus, int errorInfo, string statusText)
	{
		status = errorStatus;
		SetFailInfo(errorInfo);
		if (statusText != null)
		{
			AddStatusText(statusText);
		}
		IdentifierPair pair = new IdentifierPair(GetStatusInfo(), null);
		try
		{
			return new CertificateHolder4(pair);
		}
		catch (System.IO.IOException ex)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301660721), ex);
		}
	}
}
