/*
 * Pairs a node with a numeric kind, and also keeps it as the inner value when the node is an
 * ObjectValue. Wrap returns an Envelope argument as it is and otherwise dispatches on the node's
 * ebgu() value. Kinds 0, 5 and 7 are copied into a plain Asn1Node, 4 and 6 into an ObjectValue,
 * and 8 into a TaggedNode. Kind 3 throws ArgumentException; any other kind, and any argument that
 * is not a node, throws ArgumentShapeException.
 */
using System;

#nullable disable
internal sealed class Envelope : Asn1Node
{
  private readonly ObjectValue innerValue;
  private readonly int kind;

  public Envelope(ObjectValue a)
  {
    this.innerValue = a;
    this.kind = 4;
  }

  public Envelope(int a, Asn1Node b)
  {
    ObjectValue objectValue = b as ObjectValue;
    if (objectValue == null)
    {
      // A node that is not an ObjectValue is not stored: only its kind is kept and the inner value
      // stays null, as for kinds 0, 5, 7 and 8.
      this.kind = a;
    }
    else
    {
      this.innerValue = objectValue;
      this.kind = a;
    }
  }

  public int GetKind()
  {
    int kind = this.kind;
    return kind;
  }

  public ObjectValue GetInnerValue()
  {
    ObjectValue innerValue = this.innerValue;
    return innerValue;
  }

  public static Envelope Wrap(object a)
  {
    if (a is Envelope)
      return (Envelope) a;
    Asn1Node node = a as Asn1Node;
    if (node != null)
    {
      int potentialType = node.ebgu();
      switch (potentialType)
      {
        case 0:
          return new Envelope(potentialType, new Asn1Node(node));
        case 3:
          throw new ArgumentException(StringTable5.Lookup(-844316119) + potentialType.ToString());
        case 4:
          return new Envelope(new ObjectValue(node));
        case 5:
          return new Envelope(potentialType, new Asn1Node(node));
        case 6:
          return new Envelope(potentialType, new ObjectValue(node));
        case 7:
          return new Envelope(potentialType, new Asn1Node(node));
        case 8:
          return new Envelope(potentialType, new TaggedNode(node));
      }
    }
    throw new ArgumentShapeException(StringTable5.Lookup(-844315963) + a.GetType().FullName);
  }
}
