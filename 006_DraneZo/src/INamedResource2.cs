/// <summary>
/// Named resource that attaches to an XmlGroupNode and reports its own name.
/// </summary>
internal interface INamedResource2
{
    void Attach(XmlGroupNode node);
    string Name();
}
