/// <summary>
/// Abstract action that subclasses implement to act on an XML node with a gbt context.
/// </summary>
abstract class ActionBase3
{
    public abstract void Execute(gbt context, System.Xml.XmlNode node);
}
