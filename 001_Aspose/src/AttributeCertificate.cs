/*
 * Holds an ASN.1 structure of a version, a sequence of algorithm identifiers, two flagged members
 * and a signature block, and encodes them as a DER sequence in that order. New objects come from
 * the public constructors, from the factory methods that parse an object or a stream, or from
 * WithHolder. All fields are read-only, so WithHolder builds a new instance instead of changing
 * this one.
 */
using System;

internal sealed partial class AttributeCertificate : WritableContent
{
	private readonly Asn1Integer version;

	private readonly Asn1Collection algorithms;

	private readonly ShapeStyleSource subject;

	private readonly SerialNumber subjectInfo;

	private readonly SignatureBlock2 signature;

	/// <summary>
	/// Copies the original with a new signature. When signatureAlgorithm is given, its identifier
	/// is appended to the algorithm sequence unless an equal entry is already there, in which case
	/// the original sequence is kept; a null algorithm also keeps the original sequence.
	/// </summary>
	private AttributeCertificate(AttributeCertificate original, SignatureBlock2 signature, ShapeEffect signatureAlgorithm)
	{
		version = original.version;
		if (signatureAlgorithm != null)
		{
			FunctionWrapper item = signatureAlgorithm.aons();
			Asn1Vector vector = new Asn1Vector();
			bool flag = false;
			foreach (WritableContent entry in original.algorithms)
			{
				FunctionWrapper wrapped = FunctionWrapper.Wrap((object)entry);
				vector.aguv(wrapped);
				if (wrapped.Equals(item))
				{
					flag = true;
					break;
				}
			}
			if (!flag)
			{
				vector.aguv(item);
				algorithms = new DerSequence(vector);
			}
			else
			{
				algorithms = original.algorithms;
			}
		}
		else
		{
			algorithms = original.algorithms;
		}
		subject = original.subject;
		subjectInfo = original.subjectInfo;
		this.signature = signature;
	}

	public AttributeCertificate(ShapeStyleSource subject, SerialNumber subjectPKInfo, ShapeEffect signatureAlgorithm)
	{
		version = Asn1Integer.axfm;
		algorithms = new DerSequence(signatureAlgorithm.aons());
		this.subject = subject;
		subjectInfo = subjectPKInfo;
		signature = new SignatureBlock2(new CompositeEffect(signatureAlgorithm));
	}

	public AttributeCertificate(FunctionWrapper[] attributes, ShapeStyleSource subject, SerialNumber subjectPKInfo, SignatureBlock2 signature)
	{
		version = Asn1Integer.axfm;
		WritableContent[] value = attributes;
		algorithms = new DerSequence(value);
		this.subject = subject;
		subjectInfo = subjectPKInfo;
		this.signature = signature;
	}

	/// <summary>
	/// Returns null for null and the same object when it already is an AttributeCertificate;
	/// otherwise it parses the value through Asn1Collection.FromObject.
	/// </summary>
	public static AttributeCertificate GetInstance(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		AttributeCertificate result;
		if ((object)(result = obj as AttributeCertificate) != null)
		{
			return result;
		}
		return new AttributeCertificate(Asn1Collection.FromObject(obj));
	}

	public static AttributeCertificate ReadInstance(CellRangeExpression obj, bool isExplicit)
	{
		return new AttributeCertificate(Asn1Collection.FromStream(obj, isExplicit));
	}

	public static AttributeCertificate GetOptionalInstance(CellRangeExpression obj, bool isExplicit)
	{
		return new AttributeCertificate(Asn1Collection.FromStreamOptional(obj, isExplicit));
	}

	public Asn1Integer GetVersion()
	{
		return version;
	}

	public ShapeStyleSource GetIssuer()
	{
		return subject;
	}

	public SerialNumber GetSerialNumber()
	{
		return subjectInfo;
	}

	public SignatureBlock2 GetSignature()
	{
		return signature;
	}

	/// <summary>
	/// With clone true, aeus builds a new signature block from the given algorithm, and the
	/// algorithm list may grow. With clone false, the first entry of the last block must carry the
	/// same identifier, or an ArgumentException is thrown; the algorithm is then appended to that
	/// block and the list stays as it is. That path needs at least one block.
	/// </summary>
	public AttributeCertificate WithHolder(ShapeEffect signatureAlgorithm, bool clone)
	{
		if (clone)
		{
			CompositeEffect effect = new CompositeEffect(signatureAlgorithm);
			return new AttributeCertificate(this, signature.aeus(effect), signatureAlgorithm);
		}
		CompositeEffect[] array = signature.aeus();
		if (!array[array.Length - 1].axmz()[0].aons().Equals(signatureAlgorithm.aons()))
		{
			throw new ArgumentException("Signature AlgorithmIdentifier mismatch");
		}
		array[array.Length - 1] = array[array.Length - 1].Append(signatureAlgorithm);
		return new AttributeCertificate(this, new SignatureBlock2(array), null);
	}

	/// <summary>
	/// Encodes version and algorithms, then subject under number 0 and subjectInfo under number 1,
	/// then the signature, in a vector sized for five entries.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(5);
		vector.aguv(version, algorithms);
		vector.aguv(false, 0, subject);
		vector.aguv(false, 1, subjectInfo);
		vector.aguv(signature);
		return new DerSequence(vector);
	}
}
