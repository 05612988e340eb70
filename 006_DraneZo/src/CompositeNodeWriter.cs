/// <summary>
/// Two Node3 writers that emit a node entry with xmlns bindings through a StreamTableWriter.
/// CompositeNodeWriter first reorganises its children: it makes sure a body-type child exists, then
/// gathers nested entries and every child that is neither body nor artifact under one artifact
/// child, creating that child if needed. SimpleNodeWriter takes its label from an attribute of the
/// source tag and also writes an htmlAttributes entry with a description. In both writers, children
/// are emitted before the node itself, and the entry is closed with WriteEndArray and then
/// WriteEnd.
/// </summary>
internal sealed class CompositeNodeWriter : Node3
{
    public CompositeNodeWriter(RenderContext4 document, Node3 parent, PageOverlay schemaCollector) : base(document, parent, schemaCollector)
    {
        SetName("document");
    }

    public override void Render(StreamTableWriter xmlWriter)
    {
        // Normalising first means the children emitted next already include any nodes that were
        // moved under the artifact child.
        NormalizeChildren();

        EmitChildren(xmlWriter);

        xmlWriter.WriteNode(this);

        xmlWriter.WriteBeginEntry();
        
        Write(xmlWriter);

        xmlWriter.WriteNameValue("xmlns", GetParent().GetIdentifier());

        WriteOwnerBinding(xmlWriter);

        xmlWriter.WriteNameValue("xmlns:x", GetName());

        xmlWriter.WriteNameValue("xmlns:rdf", StringDecoder2.GetString(1580249491));
        
        xmlWriter.WriteEndArray();
        xmlWriter.WriteEnd();
    }

    private void NormalizeChildren()
    {
        var containsBody = ContainsBody();
        var containsArtifact = ContainsArtifact();
        var hasNested = GetIndices() != null && GetIndices().Count > 0;

        // Data nodes are gathered before any child is created below, so a newly created body or
        // artifact node is never moved.
        var dataNodes = new System.Collections.Generic.List<Node3>();

        foreach (var currentNode in GetChildren())
        {
            if (currentNode.GetName() != StringDecoder2.GetString(1580249256) && currentNode.GetName() != StringDecoder2.GetString(1580250487))
                dataNodes.Add(currentNode);
        }

        var looseDataFlag = dataNodes.Count > 0;

        if (!containsBody && !containsArtifact)
        {
            new SvgSerializer(GetLayoutHost(), this, GetOwner());

            containsBody = true;
        }

        Node3 artifactNode = null;
        // When several children carry the artifact name, only the first one is used.
        foreach (var currentNode in GetChildren())
        {
            if (currentNode.GetName() == StringDecoder2.GetString(1580250487))
            {
                artifactNode = currentNode;
                break;
            }
        }
        
        if (artifactNode == null)
        {
            // With no existing artifact child and nothing to move, no artifact node is created.
            if(!hasNested && !looseDataFlag)
                return;
            
            artifactNode = new IfStatementSerializer(GetLayoutHost(), this, GetOwner());
        }

        if (hasNested)
            MoveEntriesTo(artifactNode);

        // Iterating the separate list lets each node leave this node's children while the loop
        // runs.
        foreach (var currentNode in dataNodes)
        {
            RemoveChild(currentNode);
            artifactNode.AddChild(currentNode);
        }
        
    }

    private bool ContainsBody()
    {
        foreach (var currentNode in GetChildren())
        {
            if (currentNode.GetName() == StringDecoder2.GetString(1580249256))
            {
                return true;
            }
        }

        return false;
    }

    private bool ContainsArtifact()
    {
        foreach (var currentNode in GetChildren())
        {
            if (currentNode.GetName() == StringDecoder2.GetString(1580250487))
            {
                return true;
            }
        }

        return false;
    }
}

internal sealed class SimpleNodeWriter : Node3
{
    public SimpleNodeWriter(Element6 originalTag, RenderContext4 document, Node3 parent, PageOverlay schemaCollector)
        : base(document, parent, schemaCollector)
    {
        SetLabel(Accessors.GetAttribute(originalTag, Config2.CatalogKeys.aitn));
        SetName("art");
    }

    public override void Render(StreamTableWriter xmlWriter)
    {
        EmitChildren(xmlWriter);

        xmlWriter.WriteNode(this);

        xmlWriter.WriteBeginEntry();

        xmlWriter.WriteRaw("htmlAttributes");
        xmlWriter.WriteBeginEntry();

        xmlWriter.WriteNameValue("description", StringDecoder2.GetString(1580249176));
        xmlWriter.WriteEndArray();

        // The extra text is written only when the label read from the source tag is non-empty.
        if (!string.IsNullOrEmpty(GetLabel2()))
            xmlWriter.WriteRaw("This attribute contains information about " + GetLabel2() + " artifact tag");
        
        Write(xmlWriter);

        xmlWriter.WriteNameValue("xmlns", GetParent().GetIdentifier());

        WriteOwnerBinding(xmlWriter);

        xmlWriter.WriteNameValue("xmlns:x", GetName());

        xmlWriter.WriteNameValue("xmlns:rdf", StringDecoder2.GetString(1580249491));

        xmlWriter.WriteEndArray();
        xmlWriter.WriteEnd();
    }
}
