/// <summary>
/// Archive operations that act only on HtmlImageElement nodes: Merge clears the target's alt text,
/// and Remove restores the alt text from an attribute read off the image. The other three
/// operations do nothing, and any other node type is ignored.
/// </summary>
internal sealed class SettingChangeHandler : IArchiveOps
{
    public void Merge(Node3 target, Node3 source)
    {
        HtmlImageElement image = target as HtmlImageElement;
        if (image != null)
        {
            HtmlImageElement.HtmlImageHelpers.SetAltText(image, null);
        }
    }

    public void Remove(Node3 node)
    {
        HtmlImageElement image = node as HtmlImageElement;
        if (image == null)
        {
            return;
        }

        string altText = AttributeAccessor.cued(image, AttributeNames.nmp.diug);
        HtmlImageElement.HtmlImageHelpers.SetAltText(image, altText);
    }

    public void __na42653bdaea24df253dacd1a(Node3 target, Node3 source, DocumentContext context, bool flag)
    {
    }

    public void Write(Node3 node, DocumentContext context)
    {
    }

    public void __n63bedbe5a5f4db8869229374(Node3 node)
    {
    }
}
