/*
 * Holds six parts of an encoded structure and emits them as a DER sequence. The Create overloads
 * return an existing EncodedBundle unchanged, or build one from an Asn1Collection obtained from an
 * object, a CellRangeExpression or another WritableContent. Only the trailer is required, and the
 * parts never change after construction.
 */
using System;
using System.Runtime;
using System.Security;
using System.Web;
using System.Xml.Xsl;
using Aspose.Cells;

internal sealed partial class EncodedBundle : WritableContent
{
	private readonly FunctionWrapper keyPart;

	private readonly FunctionWrapper valuePart;

	private readonly ByteBuffer4 signaturePart;

	private readonly FunctionWrapper noncePart;

	private readonly BodyBlock digestPart;

	private readonly ByteBuffer4 trailerPart;

	public EncodedBundle(FunctionWrapper key, FunctionWrapper value, ByteBuffer4 signature, FunctionWrapper nonce, BodyBlock digest, ByteBuffer4 trailer)
	{
		keyPart = key;
		valuePart = value;
		signaturePart = signature;
		noncePart = nonce;
		digestPart = digest;
		// The trailer is mandatory, while every other part may be null.
		trailerPart = trailer ?? throw new System.ArgumentNullException(StringTable.xjd(-301988854));
	}

	/// <summary>
	/// Null input gives null rather than an exception. An existing bundle is returned as the same
	/// instance.
	/// </summary>
	public static EncodedBundle Create(object value)
	{
		if (value == null)
		{
			return null;
		}
		EncodedBundle bundle = value as EncodedBundle;
		if (bundle != null)
		{
			return bundle;
		}
		return new EncodedBundle(Asn1Collection.FromObject(value));
	}

	public static EncodedBundle Create(CellRangeExpression expression, bool isExplicit)
	{
		return new EncodedBundle(Asn1Collection.FromStream(expression, isExplicit));
	}

	/// <summary>
	/// Unlike the object overload, a null argument throws here. Content that
	/// Asn1Collection.FromItem cannot turn into a collection yields null.
	/// </summary>
	public static EncodedBundle Create(WritableContent content)
	{
		if (content == null)
		{
			throw new System.ArgumentNullException(StringTable.xjd(-301988857));
		}
		EncodedBundle bundle = (object)content as EncodedBundle;
		if (bundle != null)
		{
			return bundle;
		}
		Asn1Collection collection = Asn1Collection.FromItem(content);
		if (collection != null)
		{
			return new EncodedBundle(collection);
		}
		return null;
	}

	/// <summary>
	/// Differs from Create(expression, isExplicit) only in reading through FromStreamOptional
	/// instead of FromStream.
	/// </summary>
	public static EncodedBundle CreateFromSource(CellRangeExpression expression, bool isExplicit)
	{
		return new EncodedBundle(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public FunctionWrapper KeyPart()
	{
		return keyPart;
	}

	public FunctionWrapper ValuePart()
	{
		return valuePart;
	}

	public ByteBuffer4 SignaturePart()
	{
		return signaturePart;
	}

	public FunctionWrapper NoncePart()
	{
		return noncePart;
	}

	public BodyBlock DigestPart()
	{
		return digestPart;
	}

	public ByteBuffer4 TrailerPart()
	{
		return trailerPart;
	}

	/// <summary>
	/// The first five parts are added through aguv(false, n, part) with n running from 0 to 4. The
	/// trailer is added last through the one-argument overload, so the output order follows these
	/// calls.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(6);
		vector.aguv(false, 0, (WritableContent)keyPart);
		vector.aguv(false, 1, (WritableContent)valuePart);
		vector.aguv(false, 2, (WritableContent)signaturePart);
		vector.aguv(false, 3, (WritableContent)noncePart);
		vector.aguv(false, 4, (WritableContent)digestPart);
		vector.aguv((WritableContent)trailerPart);
		return new DerSequence(vector);
	}
}
