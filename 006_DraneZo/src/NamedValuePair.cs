/// <summary>
/// Holds an ASN.1 name-value pair. It is built either from its two parts or by splitting a
/// two-child sequence, and ToPairSequence rebuilds such a sequence with the name first and the
/// value second.
/// </summary>
internal sealed class NamedValuePair
{
  private readonly TaggedOperand name;
  private readonly AsnElement value;

  public NamedValuePair(TaggedOperand name, AsnElement value)
  {
    this.value = value;
    this.name = name;
  }

  public NamedValuePair(AsnElement sequence)
  {
    // Any child count other than two throws, with the actual count appended to the message. Child
    // 0 is then wrapped as a TaggedOperand and child 1 is kept as the value.
    if (sequence.GetChildCount() != 2L)
      throw new ArgumentMissingException(StringDecoder2.GetString(1581077695) + sequence.GetChildCount());
    this.name = new TaggedOperand(sequence[0]);
    this.value = sequence[1];
  }

  public AsnElement GetValue() => this.value;

  public AsnElement ToPairSequence()
  {
    AsnElement sequence = new AsnElement(Asn1Tag.Sequence);
    sequence.AddChild(this.name);
    sequence.AddChild(this.value);
    return sequence;
  }
}
