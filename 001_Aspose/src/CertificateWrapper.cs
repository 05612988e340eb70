/*
 * Holds one of two encodable alternatives, an ElementCollection3 or a SecurityInfo, together with
 * the BinaryObject that Open returns for it. The SecurityInfo form is encoded as a TaggedObject
 * with tag number 0. Wrap turns an arbitrary WritableContent into this wrapper, or returns null
 * when no form matches.
 */
using System;

internal sealed class CertificateWrapper : WritableContent, IAsn1Choice
{
	private readonly WritableContent content;

	private readonly BinaryObject encoded;

	public CertificateWrapper(ElementCollection3 ecParams)
	{
		content = ecParams;
		encoded = ecParams.Open();
	}

	public CertificateWrapper(SecurityInfo namedCurve)
	{
		content = namedCurve;
		encoded = new TaggedObject(false, 0, namedCurve);
	}

	/// <summary>
	/// Forms are tried in a fixed order: an existing wrapper is returned unchanged, then
	/// ElementCollection3, then a tagged source for which MatchesColumn(0) holds, then a direct
	/// SecurityInfo.
	/// </summary>
	public static CertificateWrapper Wrap(WritableContent obj)
	{
		if (obj == null)
		{
			throw new ArgumentNullException("obj");
		}
		if (obj is CertificateWrapper)
		{
			return (CertificateWrapper)obj;
		}
		ElementCollection3 elementCollection = ElementCollection3.Wrap(obj);
		if (elementCollection != null)
		{
			return new CertificateWrapper(elementCollection);
		}
		// For a tagged source, the SecurityInfo is read from inside the tag, so Open re-tags it
		// with number 0 rather than returning the source.
		CellRangeExpression expression = CellRangeExpression.FromSourceStrict(obj);
		if (expression != null && expression.MatchesColumn(0))
		{
			return new CertificateWrapper(SecurityInfo.FromEncodedOptional(expression, false));
		}
		SecurityInfo securityInfo = SecurityInfo.FromEncodable(obj);
		if (securityInfo != null)
		{
			return new CertificateWrapper(securityInfo);
		}
		return null;
	}

	public WritableContent Unwrap()
	{
		return content;
	}

	public override BinaryObject Open()
	{
		return encoded;
	}
}
