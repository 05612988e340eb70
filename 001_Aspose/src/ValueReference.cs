/*
 * Pairs an ObjectIdentifier with optional Asn1Collection parameters and encodes them as a DER
 * sequence of one or two elements.
 */
using System;
#nullable disable
internal sealed class ValueReference : WritableContent
{
  private readonly ObjectIdentifier identifier;
  private readonly Asn1Collection parameters;

  public ValueReference(ObjectIdentifier identifier)
    : this(identifier, (Asn1Collection) null)
  {
  }

  public ValueReference(ObjectIdentifier identifier, Asn1Collection parameters)
  {
    // identifier is required, while parameters may be null.
    this.identifier = identifier ?? throw new ArgumentNullException(StringTable.xjd(-301730473));
    this.parameters = parameters;
  }

  /// <summary>
  /// Null stays null, and an existing ValueReference is returned as is; any other object goes
  /// through Asn1Collection.FromObject.
  /// </summary>
  public static ValueReference FromObject(object obj)
  {
    if (obj == null)
      return (ValueReference) null;
    if (obj is ValueReference reference)
      return reference;
    return new ValueReference(Asn1Collection.FromObject(obj));
  }

  public static ValueReference FromSource(CellRangeExpression source, bool isExplicit)
  {
    return new ValueReference(Asn1Collection.FromStream(source, isExplicit));
  }

  public static ValueReference FromSourceRaw(CellRangeExpression source, bool isExplicit) => new ValueReference(Asn1Collection.FromStreamOptional(source, isExplicit));

  public ObjectIdentifier GetPrimary() => this.identifier;

  public Asn1Collection GetSecondary() => this.parameters;

  /// <summary>
  /// Without parameters the sequence holds only the identifier, so absent parameters are left out
  /// rather than encoded as an empty element.
  /// </summary>
  public override BinaryObject Open()
  {
    return this.parameters == null ? (BinaryObject) new DerSequence((WritableContent) this.identifier) : (BinaryObject) new DerSequence((WritableContent) this.identifier, (WritableContent) this.parameters);
  }
}
