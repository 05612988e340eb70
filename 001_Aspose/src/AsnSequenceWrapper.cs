/*
 * Pairs a NameReference with a DER sequence of content and encodes both as a two-element
 * DerSequence in Open. Constructors chain from a list of numbers to a vector and from a string to
 * a NameReference, and the static Wrap helpers hand back an existing wrapper instead of building a
 * new one.
 */
using Aspose.Cells;
using System;
using System.Collections.Generic;

internal sealed partial class AsnSequenceWrapper : WritableContent
{
    private readonly NameReference identifier;
    private readonly Asn1Collection content;

    public AsnSequenceWrapper(string c, IList<object> e)
      : this(c, AsnSequenceWrapper.BuildVector(e))
    {
    }

    public AsnSequenceWrapper(string c, Asn1Vector e)
      : this(new NameReference(c), e)
    {
    }

    public AsnSequenceWrapper(NameReference c, Asn1Vector e)
    {
      // A null identifier throws; the content is always stored as a DerSequence.
      this.identifier = c != null ? c : throw new ArgumentNullException(StringTable.GetString(-301730360));
      this.content = (Asn1Collection) new DerSequence(e);
    }

    /// <summary>
    /// null gives null and a wrapper comes back as the same instance; anything else goes through
    /// Asn1Collection.FromObject.
    /// </summary>
    public static AsnSequenceWrapper Wrap(object c)
    {
      switch (c)
      {
        case null:
          return (AsnSequenceWrapper) null;
        case AsnSequenceWrapper _:
          return (AsnSequenceWrapper) c;
        default:
          return new AsnSequenceWrapper(Asn1Collection.FromObject(c));
      }
    }

    public static AsnSequenceWrapper WrapWithFlag(CellRangeExpression c, bool e) => new AsnSequenceWrapper(Asn1Collection.FromStream(c, e));

    /// <summary>
    /// Unlike Wrap, null input throws here, while a null result from FromItem gives null.
    /// </summary>
    public static AsnSequenceWrapper WrapElement(WritableContent c)
    {
      switch (c)
      {
        case null:
          throw new ArgumentNullException(StringTable.GetString(-301730363));
        case AsnSequenceWrapper _:
          return (AsnSequenceWrapper) c;
        default:
          Asn1Collection collection = Asn1Collection.FromItem(c);
          return collection != null ? new AsnSequenceWrapper(collection) : (AsnSequenceWrapper) null;
      }
    }

    public static AsnSequenceWrapper WrapStrict(CellRangeExpression c, bool e) => new AsnSequenceWrapper(Asn1Collection.FromStreamOptional(c, e));

    public NameReference Identifier() => this.identifier;

    public override BinaryObject Open() => new DerSequence((WritableContent) this.identifier, (WritableContent) this.content);

    /// <summary>
    /// Only BigInteger and int elements are accepted, each becoming an Asn1Integer in list order;
    /// any other element, null included, throws ArgumentException.
    /// </summary>
    private static Asn1Vector BuildVector(IList<object> c)
    {
      Asn1Vector vector = new Asn1Vector(c.Count);
      foreach (object obj in c)
      {
        WritableContent item;
        switch (obj)
        {
          case Org.BouncyCastle.Math.BigInteger value:
            item = (WritableContent) new Asn1Integer(value);
            break;
          case int num:
            item = (WritableContent) Asn1Integer.ValueOf(num);
            break;
          default:
            throw new System.ArgumentException();
        }
        vector.Add(item);
      }
      return vector;
    }
}
