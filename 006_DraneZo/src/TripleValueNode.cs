internal sealed partial class TripleValueNode : BlockNode3
{
  internal TripleValueNode(int primaryValue)
    : this()
  {
    this.PrimaryValue = primaryValue;
  }

  /// <summary>
  /// All three values start as BlockNode3.agbs, which AppendValue prints as '*'. The int
  /// constructor then overwrites only PrimaryValue.
  /// </summary>
  internal TripleValueNode()
    : base((NodeKind4) 2)
  {
    this.PrimaryValue = BlockNode3.agbs;
    this.SecondaryValue = BlockNode3.agbs;
    this.TertiaryValue = BlockNode3.agbs;
  }

  private DocumentPrinter AppendValue(DocumentPrinter printer, int value)
  {
    if (value == BlockNode3.agbs)
      printer.AppendChar('*');
    else
      printer.AppendFixed(value);
    return printer;
  }

  /// <summary>
  /// After a looked-up prefix, this writes secondary, '+', tertiary, a looked-up separator, then
  /// primary.
  /// </summary>
  internal override void WriteMarkers(DocumentPrinter printer)
  {
    printer.AppendPrefixed(StringTable5.Lookup(-843646887));
    this.AppendValue(printer, this.SecondaryValue).AppendChar('+');
    this.AppendValue(printer, this.TertiaryValue).AppendText(StringTable5.Lookup(-843645368));
    this.AppendValue(printer, this.PrimaryValue);
  }

  /// <summary>
  /// Builds the copy with the parameterless constructor, so it keeps node kind 2.
  /// </summary>
  internal override Node2 Clone()
  {
    TripleValueNode copy = new TripleValueNode();
    copy.PrimaryValue = this.PrimaryValue;
    copy.SecondaryValue = this.SecondaryValue;
    copy.TertiaryValue = this.TertiaryValue;
    return (Node2) copy;
  }
}
