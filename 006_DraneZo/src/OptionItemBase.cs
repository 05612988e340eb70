/*
 * Base for option items whose name is their type name and whose empty instances come from
 * CreateCopy. When loaded from XML, an item adopts the node's name unless its type name matches
 * one of two excluded names.
 */
using System.Text;
using System.Xml;

internal abstract class OptionItemBase : ElementBase8
{
  public override string GetName() => this.GetTypeName();

  internal abstract OptionItemBase CreateCopy();

  internal abstract string GetTypeName();

  internal virtual void Load(XmlContext context, XmlNode node)
  {
    if (this.GetTypeName() != StringDecoder2.GetString(1581113938) && this.GetTypeName() != StringDecoder2.GetString(1580375793))
      this.SetName2(node.Name);
  }

  /// <summary>
  /// Appends two formatted entries: the first pairs GetName with GetName4, the second uses GetName
  /// alone.
  /// </summary>
  internal void AppendDescription(StringBuilder builder)
  {
    builder.AppendFormat(StringDecoder2.GetString(1579563000), (object) this.GetName(), (object) this.GetName4());
    builder.AppendFormat(StringDecoder2.GetString(1579562880), (object) this.GetName());
  }

  public override ElementBase8 CreateEmpty() => (ElementBase8) this.CreateCopy();
}
