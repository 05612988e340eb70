/*
 * Models an ASN.1 sequence of a leading object, an integer under tag 0 and an optional integer
 * under tag 1, and Open writes it back out as a DER sequence. FromObject returns an existing
 * instance as it is. Otherwise FromObject and both FromAsn1 factories pass an Asn1Collection
 * result to the one-argument constructor, so an entry built that way starts with prime at
 * Asn1Integer.Zero and no subprime.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class AddressEntry : WritableContent
{
  private readonly ByteBuffer7 algorithmId = null;

  private readonly Asn1Integer prime = null;

  private readonly Asn1Integer subprime = null;

  public AddressEntry(ByteBuffer7 c)
    : this(c, (Asn1Integer)null, (Asn1Integer)null)
  {
  }

  [Obsolete("Use version taking 'DerInteger' values instead")]
  public AddressEntry(ByteBuffer7 c, BigInteger e, BigInteger g)
    : this(c, (e != null) ? new Asn1Integer(e) : null, (g != null) ? new Asn1Integer(g) : null)
  {
  }

  /// <summary>
  /// A null first argument throws. A null prime falls back to Asn1Integer.Zero, so PrimeValue can
  /// call GetValue unchecked, while subprime may stay null.
  /// </summary>
  public AddressEntry(ByteBuffer7 c, Asn1Integer e, Asn1Integer g)
  {
    algorithmId = c ?? throw new ArgumentNullException("cryptoFormatVersion");
    prime = e ?? Asn1Integer.Zero;
    subprime = g;
  }

  public static AddressEntry FromObject(object c)
  {
    if (c == null)
    {
      return null;
    }
    if (c is AddressEntry result)
    {
      return result;
    }
    return new AddressEntry(Asn1Collection.FromObject(c));
  }

  public static AddressEntry FromAsn1(CellRangeExpression c, bool e)
  {
    return new AddressEntry(Asn1Collection.FromStream(c, e));
  }

  public static AddressEntry FromAsn1Relaxed(CellRangeExpression c, bool e)
  {
    return new AddressEntry(Asn1Collection.FromStreamOptional(c, e));
  }

  public ByteBuffer7 AlgorithmId()
  {
    return algorithmId;
  }

  public BigInteger PrimeValue()
  {
    return prime.GetValue();
  }

  public Asn1Integer PrimeNode()
  {
    return prime;
  }

  public BigInteger SubprimeValue()
  {
    return ((subprime != null) ? subprime.GetValue() : null);
  }

  public Asn1Integer SubprimeNode()
  {
    return subprime;
  }

  public override BinaryObject Open()
  {
    Asn1Vector vector = new Asn1Vector(3);
    vector.Add(algorithmId);
    // The tag-0 field is written only when prime.HasValue(0) returns false.
    if (!prime.HasValue(0))
    {
      vector.Add(new TaggedObject(false, 0, prime));
    }
    vector.Add(false, 1, subprime);
    return new DerSequence(vector);
  }
}
