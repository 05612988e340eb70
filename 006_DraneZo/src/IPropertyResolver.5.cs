/// <summary>
/// Finds an IContainerNode for a KeyInfo through either Lookup or Resolve.
/// </summary>
internal interface IPropertyResolver
{
    IContainerNode Lookup(KeyInfo key);
    IContainerNode Resolve(KeyInfo key);
}
