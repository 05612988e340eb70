using System.Xml;

/// <summary>
/// Reads the four known child elements of a descriptor node; other children are ignored, and a
/// repeated element overwrites the earlier value.
/// </summary>
internal abstract class XmlDescriptorBase
{
    internal XmlDescriptorBase(XmlNode node)
    {
        foreach (XmlNode childNode in node.ChildNodes)
        {
            // Names are matched by local name only and case-sensitively, so any namespace prefix
            // is accepted.
            if (childNode.LocalName.Equals("compilationAuthority"))
                this.SetTitle(childNode.InnerText);
            else if (childNode.LocalName.Equals("compilationAuthorityURL"))
                this.SetCode(childNode.InnerText);
            else if (childNode.LocalName.Equals("includeTaxonomy"))
                this.SetRequired(InvariantFormatter.ParseBoolean(childNode.InnerText));
            else if (childNode.LocalName.Equals("includeSchema"))
                this.SetLocked(InvariantFormatter.ParseBoolean(childNode.InnerText));
        }
    }

    /// <summary>Gets the title.</summary>
    /// <value>The title.</value>
    public string GetTitle()
    {
        return this.m_compilationAuthority;
    }

    /// <summary>The title.</summary>
    private string m_compilationAuthority;
    /// <summary>Sets the title.</summary>
    /// <value>The title.</value>
    public void SetTitle(string value)
    {
        this.m_compilationAuthority = value;
    }

    /// <summary>Gets the code.</summary>
    /// <value>The code.</value>
    public string GetCode()
    {
        return this.m_compilationAuthorityUrl;
    }

    /// <summary>Sets the code.</summary>
    /// <value>The code.</value>
    public void SetCode(string value)
    {
        this.m_compilationAuthorityUrl = value;
    }

    /// <summary>The code.</summary>
    private string m_compilationAuthorityUrl;
    /// <summary>The required flag.</summary>
    private bool m_includeTaxonomyRef;
    /// <summary>The locked flag.</summary>
    private bool m_includeSchemaRef;

    /// <summary>
    /// Gets the required flag.
    /// </summary>
    public bool IsRequired()
    {
        return this.m_includeTaxonomyRef;
    }

    /// <summary>
    /// Sets the required flag.
    /// </summary>
    public void SetRequired(bool flag)
    {
        this.m_includeTaxonomyRef = flag;
    }

    /// <summary>
    /// Gets the locked flag.
    /// </summary>
    public bool IsLocked()
    {
        return this.m_includeSchemaRef;
    }

    /// <summary>
    /// Sets the locked flag.
    /// </summary>
    public void SetLocked(bool flag)
    {
        this.m_includeSchemaRef = flag;
    }
}
