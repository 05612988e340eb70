partial class XmlElementRule : ContainerNode, FilterBlock, IDescribable
{
    /// <summary>
    /// The description comes from one attribute when it is present, and is null otherwise. The rule
    /// starts with no children.
    /// </summary>
    internal XmlElementRule(System.Xml.XmlNode element) : base(element.Attributes[StringTable5.Lookup(-844749392)] != null ? element.Attributes[StringTable5.Lookup(-844749392)].Value : null, new IDescribable[0])
    {
        // Child elements with either of two local names become NodeGroup or BlockElement2 rules,
        // added in document order. All other child nodes are skipped.
        foreach (System.Xml.XmlNode n in element)
        {
            string str = n.LocalName;
            if (str == StringTable5.Lookup(-844215055))
            {
                AddRules(new FilterRule[] { new NodeGroup(n) });
            }
            else if (str == StringTable5.Lookup(-844219747))
            {
                AddRules(new FilterRule[] { new BlockElement2(n) });
            }
        }
    }
    internal override bool AllowsDuplicates() => true;

    bool isSealed;

    public void AddRules(FilterRule[] rules)
    {
        // The constructor adds rules before Seal can run. After Seal, every AddRules call throws,
        // with the description in the message.
        if (isSealed) throw new System.InvalidOperationException(string.Format(StringTable5.Lookup(-844215156), GetDescription()));
        AddChildren(rules);
    }

    internal override System.Xml.XmlNode ToXmlNode(System.Xml.XmlDocument arg)
    {
        System.Xml.XmlElement e = arg.CreateElement(StringTable5.Lookup(-845075782), StringTable5.Lookup(-845076254));
        // A null or empty description is omitted from the XML rather than written as an empty
        // attribute.
        if (!string.IsNullOrEmpty(GetDescription())) e.SetAttribute(StringTable5.Lookup(-844749392), GetDescription());
        AppendChildrenTo(arg, e);
        return e;
    }

    protected XmlElementRule Seal()
    {
        // Nothing shown here clears the flag, so sealing is permanent. Returning this allows
        // chained calls.
        isSealed = true;
        return this;
    }

    internal override CloneResult __nacba94ad74e147fdddc62b38()
    {
        return new XmlElementRule(this);
    }
}
