/// <summary>
/// Defines an abstract base type for handlers that write and read the common properties
/// of an element together with its optional container.
/// </summary>
internal abstract class ControlSerializer : HttpMessageHandler
{
    /// <summary>
    /// Writes the type-specific data that precedes the container.
    /// </summary>
    protected abstract void WriteHeader(Element2 element, StreamHandler handler);

    /// <summary>
    /// Writes the type-specific data that follows the position.
    /// </summary>
    protected abstract void WriteFooter(Element2 element, StreamHandler handler);

    /// <summary>
    /// Reads the type-specific data of an element.
    /// </summary>
    protected abstract void ReadExtras(Element2 element, ScopedValueReader reader);

    /// <summary>
    /// Creates the element instance to be filled while reading.
    /// </summary>
    protected abstract Element2 CreateModel();

    /// <summary>
    /// Writes the common properties through session bbjz calls in a fixed order, then the subclass
    /// header, the container subtree, the position and the subclass footer. CreateMessage reads the
    /// same keys back.
    /// </summary>
    protected override void ConfigureResponse(Node5 node, StreamHandler handler)
    {
        var element = node as Element2;
        handler.GetSession().bbjz(StringDecoder2.GetString(1580722739), element.GetLabel());
        handler.GetSession().bbjz(StringDecoder2.GetString(1580888056), element.IsVisible());
        handler.GetSession().bbjz(StringDecoder2.GetString(1581208669), element.GetDescription());
        // The container flag is written as it is, even when the container is null; the subtree
        // below is written only when the flag is set and a container exists.
        handler.GetSession().bbjz(StringDecoder2.GetString(1580887944), element.HasContainer());
        handler.GetSession().bbjz(StringDecoder2.GetString(1580887956), element.GetScale());
        WriteHeader(element, handler);
        if (element.HasContainer() && element.GetContainer() != null)
        {
            // bbjs and the closing bbju bracket the container's node tree under the key that
            // ReadPayload later looks up.
            handler.GetSession().bbjs(StringDecoder2.GetString(1580887974));
            WriteNode((Node5)element.GetContainer(), handler);
            handler.GetSession().bbju();
        }
        handler.GetSession().bbjw(StringDecoder2.GetString(1580887066), element.GetPosition());
        WriteFooter(element, handler);
    }

    /// <summary>
    /// Writes a node through the item the handler finds for it, then writes its children depth
    /// first, and ends each node with one bbju call. Each child's bbju therefore comes before its
    /// parent's.
    /// </summary>
    private void WriteNode(Node5 node, StreamHandler handler)
    {
        handler.FindItem(node).Apply(node, handler);
        var composite = node as CompositeNode4;
        if (composite != null)
        {
            WriteChildren(composite, handler);
        }
        handler.GetSession().bbju();
    }

    private void WriteChildren(CompositeNode4 composite, StreamHandler handler)
    {
        for (int i = 0; i < composite.GetChildCount(); i++)
        {
            WriteNode(composite[i], handler);
        }
    }

    /// <summary>
    /// Takes the container from the scope's first attribute value. A value that is not a
    /// StyledElement3 becomes null through the as cast, and a missing or attribute-free scope
    /// leaves the container unchanged.
    /// </summary>
    internal void ReadPayload(Element2 element, ScopedValueReader reader)
    {
        MarkupNode scope;
        if (reader.TryGetScope(StringDecoder2.GetString(1580887974), out scope) && scope.HasAttributes())
        {
            element.SetContainer(scope.GetFirstAttributeValue() as StyledElement3);
        }
    }

    /// <summary>
    /// Each property is set only when the reader finds its key, so absent keys keep the values
    /// CreateModel gave. The container flag written by ConfigureResponse is not read back here.
    /// </summary>
    protected override Node5 CreateMessage(ScopedValueReader reader)
    {
        Element2 element = CreateModel();
        string label;
        if (reader.TryGetText(StringDecoder2.GetString(1580722739), out label))
        {
            element.SetLabel(label);
        }
        bool visible;
        if (reader.TryGetBool(StringDecoder2.GetString(1580888056), out visible))
        {
            element.SetVisible2(visible);
        }
        string description;
        if (reader.TryGetText(StringDecoder2.GetString(1581208669), out description))
        {
            element.SetDescription(description);
        }
        float scale;
        if (reader.TryGetFloat(StringDecoder2.GetString(1580887956), out scale))
        {
            element.SetScale(scale);
        }
        System.Drawing.PointF position;
        if (reader.TryGetScopedPoint(StringDecoder2.GetString(1580887066), out position))
        {
            element.SetPosition(position);
        }
        // Common properties and the container are set before ReadExtras runs, so subclasses can
        // use them there.
        ReadPayload(element, reader);
        ReadExtras(element, reader);
        return element;
    }
}
