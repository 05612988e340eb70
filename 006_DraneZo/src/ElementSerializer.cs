/// <summary>
/// Writes a tih element into an XmlDocument under a given name, tests whether a yqb element can be
/// serialized, and reports its serialized name.
/// </summary>
internal abstract class ElementSerializer
{
  public abstract void Serialize(
    tih element,
    System.Xml.XmlDocument document,
    string name);

  public abstract bool CanSerialize(yqb element);

  public abstract string GetSerializedName();
}
