/*
 * Holds four required values and an optional attribute map, and encodes them as a DER sequence in
 * constructor order. The constructor throws ArgumentNullException for any null required value,
 * while cmsAttributes may be null. FromObject returns null for null, returns the object itself
 * when it already has this type, and otherwise builds one from Asn1Collection.FromObject.
 * FromSource and FromSourceStrict build from a stream source through FromStream or
 * FromStreamOptional.
 */
using System;

internal sealed partial class SignatureParameterSet : WritableContent
{
	private readonly ParamSource publicKey;

	private readonly ewp curveParameterValues;

	private readonly ArgsContext nonceValue;

	private readonly ArgsContext messageDigestValue;

	private readonly OrderedKeyMap extraData;

	public SignatureParameterSet(ParamSource signingCertificate, ewp contentType, ArgsContext messageDigest, ArgsContext pkcs7Document)
		: this(signingCertificate, contentType, messageDigest, pkcs7Document, null)
	{
	}

	public SignatureParameterSet(ParamSource signingCertificate, ewp contentType, ArgsContext messageDigest, ArgsContext pkcs7Document, OrderedKeyMap cmsAttributes)
	{
		// Values are stored under different names: signingCertificate becomes publicKey,
		// contentType becomes curveParameterValues, messageDigest becomes nonceValue,
		// pkcs7Document becomes messageDigestValue, and cmsAttributes becomes extraData.
		publicKey = signingCertificate ?? throw new ArgumentNullException("signingCertificate");
		curveParameterValues = contentType ?? throw new ArgumentNullException("contentType");
		nonceValue = messageDigest ?? throw new ArgumentNullException("messageDigest");
		messageDigestValue = pkcs7Document ?? throw new ArgumentNullException("pkcs7Document");
		extraData = cmsAttributes;
	}

	public static SignatureParameterSet FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is SignatureParameterSet result)
		{
			return result;
		}
		return new SignatureParameterSet(Asn1Collection.FromObject(obj));
	}

	public static SignatureParameterSet FromSource(CellRangeExpression obj, bool containingSet)
	{
		return new SignatureParameterSet(Asn1Collection.FromStream(obj, containingSet));
	}

	public static SignatureParameterSet FromSourceStrict(CellRangeExpression obj, bool containingSet)
	{
		return new SignatureParameterSet(Asn1Collection.FromStreamOptional(obj, containingSet));
	}

	public ParamSource GetPublicKey()
	{
		return publicKey;
	}

	public ewp GetCurveParameterValues()
	{
		return curveParameterValues;
	}

	public ArgsContext GetNonceValue()
	{
		return nonceValue;
	}

	public ArgsContext GetMessageDigestValue()
	{
		return messageDigestValue;
	}

	public OrderedKeyMap GetExtraData()
	{
		return extraData;
	}

	/// <summary>
	/// The vector has room for five entries: the four required values in fixed order, then
	/// extraData, which may be null, passed to agux.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector v = new Asn1Vector(5);
		v.aguv(new WritableContent[] { publicKey, curveParameterValues, nonceValue, messageDigestValue });
		v.agux((WritableContent)extraData);
		return new DerSequence(v);
	}
}
