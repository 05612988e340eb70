/// <summary>
/// Wraps one content-stream operator as a child node and takes a tag and property map from it. From
/// those it classifies the node and reads a marked-content id, text properties and a language. Only
/// the constructor stores state. StructureElement uses the id to look up an entry in the base
/// record, and Kind and ResolveLanguage depend on that lookup.
/// </summary>
internal sealed class MarkedContentOperator : MarkedContentContainer, Annotation2, INodeContainer, IMaskable
{
    private string tag;
    private INamedValueMap properties;
    private INamedValue resources;

    public MarkedContentOperator(DraneZo.Operator op, INodeContainer parent) : base(parent)
    {
        // The operator is added as a child before its type is checked, so an operator that is
        // neither BMC nor BDC still becomes a child and leaves a null tag.
        base.GetChildren3().Add(new OperatorItem(op, this));
        if (op is DraneZo.Operators.BMC bmc)
        {
            tag = bmc.Tag;
            properties = null;
            resources = null;
            return;
        }
        if (op is DraneZo.Operators.BDC bdc)
        {
            tag = bdc.Tag;
            // BDC properties are converted through the parent page's context, and the resulting
            // node supplies both the property map and the resources.
            IStreamObject node = NodeConversion.ToNode(bdc.Properties.ToPdfObject(), parent.GetPage().Context);
            properties = node.GetMap();
            resources = node.GetYuv();
            return;
        }
        tag = null;
        properties = null;
        resources = null;
    }

    public INodeFilter2 Kind()
    {
        // The checks run in order: the artifact tag comes first; a structure element needs a
        // non-empty tag, an id and a resolved element; a null or empty tag gives None.
        INodeFilter2 kind = INodeFilter2.None;
        if (GetTag() == StringDecoder2.GetString(1581168387))
        {
            kind = INodeFilter2.Artifact;
        }
        else if (!string.IsNullOrEmpty(GetTag()) && MarkedContentId().HasValue && StructureElement() != null)
        {
            kind = INodeFilter2.StructureElement;
        }
        else if (!string.IsNullOrEmpty(GetTag()))
        {
            kind = INodeFilter2.MarkedContent;
        }
        return kind;
    }

    public string GetTag()
    {
        return tag;
    }

    public INamedValueMap Properties()
    {
        return properties;
    }

    public INamedValue Resources()
    {
        return resources;
    }

    public int? MarkedContentId()
    {
        int? id = null;
        if (Properties() != null && Properties().ContainsKey(StringDecoder2.GetString(1581149149)))
        {
            id = Properties()[StringDecoder2.GetString(1581149149)].GetSm().GetInt32();
        }
        return id;
    }

    public string Language()
    {
        return GetPropertyText(StringDecoder2.GetString(1581149288));
    }

    public string AlternateText()
    {
        return GetPropertyText(StringDecoder2.GetString(1580722983));
    }

    public string ExpandedText()
    {
        return GetPropertyText(StringDecoder2.GetString(1580565802));
    }

    public string Abbreviation()
    {
        return GetPropertyText(StringDecoder2.GetString(1581148912));
    }

    private string GetPropertyText(string key)
    {
        string text = null;
        if (Properties() != null && Properties().ContainsKey(key))
        {
            text = Properties()[key].GetEpg().GetText();
        }
        return text;
    }

    public IDocumentInfo StructureElement()
    {
        IDocumentInfo element = null;
        IItemCollection2 record = GetRecord();
        // An id at or beyond the record's value count, or an entry that is not an IDocumentInfo,
        // gives null; with 3 values, id 2 is looked up and id 3 is not.
        if (MarkedContentId().HasValue && record != null && record.HasValues()
            && record.Values().Count > MarkedContentId().Value)
        {
            element = record.Values()[MarkedContentId().Value] as IDocumentInfo;
        }
        return element;
    }

    public string ResolveLanguage()
    {
        string language = Language();
        if (string.IsNullOrEmpty(language) && StructureElement() != null)
        {
            language = StructureElement().ResolveLanguage();
        }
        return language;
    }
}
