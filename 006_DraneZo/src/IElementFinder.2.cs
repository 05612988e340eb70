/// <summary>
/// Collects plugin descriptors from a root element, going deeper when recursive is true.
/// </summary>
internal interface IElementFinder
{
    System.Collections.Generic.IList<IPluginDescriptor> FindElements(ElementBase root, bool recursive);
}
