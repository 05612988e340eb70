/*
 * Models a three-part ASN.1 value: a required object identifier, an optional amz value that falls
 * back to amz.upg when null, and a required body block. The factory methods accept an existing
 * instance, a generic object, a parsed item or an input stream, and turn anything else into an
 * Asn1Collection before construction. Open re-encodes the parts as a DER sequence.
 */
using System;

internal sealed partial class CompositeKey3 : WritableContent
{
  private readonly ObjectIdentifier primary;
  private readonly amz secondary;
  private readonly BodyBlock source;
  private static readonly amz DefaultSecondary = amz.upg;

  public CompositeKey3(ObjectIdentifier primary, amz secondary, BodyBlock source)
  {
    this.primary = primary ?? throw new ArgumentNullException(StringTable.xjd(-301731669));
    // A null secondary is replaced by the shared default rather than rejected, unlike the other
    // two arguments.
    this.secondary = secondary ?? CompositeKey3.DefaultSecondary;
    this.source = source ?? throw new ArgumentNullException(StringTable.xjd(-301731680));
  }

  public static CompositeKey3 FromObject(object obj)
  {
    // Null maps to null, and an existing instance is returned as is, with no new object made.
    switch (obj)
    {
      case null:
        return (CompositeKey3) null;
      case CompositeKey3 _:
        return (CompositeKey3) obj;
      default:
        return new CompositeKey3(Asn1Collection.FromObject(obj));
    }
  }

  public static CompositeKey3 FromInput(CellRangeExpression input, bool isExplicit) => new CompositeKey3(Asn1Collection.FromStream(input, isExplicit));

  public static CompositeKey3 FromBase(WritableContent content)
  {
    if (content == null)
      throw new ArgumentNullException(StringTable.xjd(-301731683));
    switch (content)
    {
      case CompositeKey3 _:
        return (CompositeKey3) content;
      default:
        Asn1Collection collection = Asn1Collection.FromItem(content);
        return collection != null ? new CompositeKey3(collection) : (CompositeKey3) null;
    }
  }

  public static CompositeKey3 FromRawInput(CellRangeExpression input, bool isExplicit) => new CompositeKey3(Asn1Collection.FromStreamOptional(input, isExplicit));

  public amz GetSecondary() => this.secondary;

  public ObjectIdentifier GetPrimary() => this.primary;

  public BodyBlock GetSource() => this.source;

  public BinaryObject GetSourceKey() => CompositeKey3.KeyFromSource(this.source);

  public CertificateRecord CreatePair() => new CertificateRecord(this.secondary, this.source);

  public override BinaryObject Open()
  {
    // A secondary equal to the default is left out, giving a two-element sequence, as DER does for
    // default values. Any other value yields three elements in the order primary, secondary,
    // source.
    return !CompositeKey3.DefaultSecondary.IsSameAs((BinaryObject) this.secondary) ? (BinaryObject) new DerSequence(new WritableContent[3]
    {
      (WritableContent) this.primary,
      (WritableContent) this.secondary,
      (WritableContent) this.source
    }) : (BinaryObject) new DerSequence((WritableContent) this.primary, (WritableContent) this.source);
  }

  /// <summary>
  /// Any failure while turning the block's bytes into an object is rethrown as an
  /// ArgumentException, with the original exception kept as the inner exception.
  /// </summary>
  internal static BinaryObject KeyFromSource(BodyBlock block)
  {
    try
    {
      return BinaryObject.FromBytes(block.annh());
    }
    catch (Exception ex)
    {
      throw new ArgumentException(StringTable.xjd(-301731702), ex);
    }
  }
}
