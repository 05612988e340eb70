/*
 * Reads a fixed set of named text values from the child elements of an XML node and exposes each
 * one through a getter and setter pair. The constructor matches children by local name, so
 * namespace prefixes play no part. When a name occurs more than once, the text of the last such
 * child is kept. Fields with no matching child stay null. The accessor names differ from the
 * element names; for instance GetIdentifier returns the compilationAuthority text and GetName
 * returns the compilationAuthorityURL text.
 */
using System.Xml;

internal sealed class FactDescriptor
{
    /// <summary>
    /// Each field holds the inner text of the child element with the matching name, or null when
    /// there is no such child.
    /// </summary>
    private string m_compilationAuthority;
    private string m_compilationAuthorityURL;
    private string m_accountingStandardsOrganizationName;
    private string m_accountingStandardsOrganizationURL;
    private string m_accountingStandardsName;
    private string m_accountingStandardsURL;
    private string m_taxonomyName;
    private string m_taxonomyEffectiveDate;
    private string m_taxonomyURL;
    private string m_countryCode;
    private string m_issuingAuthorityURN;
    private string m_publicIdentifier;

    internal FactDescriptor(XmlNode node)
    {
        // Only direct children are examined. Matching is case-sensitive, and children with unknown
        // names, along with anything nested deeper, are ignored.
        foreach (XmlNode childNode in node.ChildNodes)
        {
            if (childNode.LocalName.Equals("compilationAuthority"))
                this.m_compilationAuthority = childNode.InnerText;
            else if (childNode.LocalName.Equals("compilationAuthorityURL"))
                this.m_compilationAuthorityURL = childNode.InnerText;
            else if (childNode.LocalName.Equals("accountingStandardsOrganizationName"))
                this.m_accountingStandardsOrganizationName = childNode.InnerText;
            else if (childNode.LocalName.Equals("accountingStandardsOrganizationURL"))
                this.m_accountingStandardsOrganizationURL = childNode.InnerText;
            else if (childNode.LocalName.Equals("accountingStandardsName"))
                this.m_accountingStandardsName = childNode.InnerText;
            else if (childNode.LocalName.Equals("accountingStandardsURL"))
                this.m_accountingStandardsURL = childNode.InnerText;
            else if (childNode.LocalName.Equals("taxonomyName"))
                this.m_taxonomyName = childNode.InnerText;
            else if (childNode.LocalName.Equals("taxonomyEffectiveDate"))
                this.m_taxonomyEffectiveDate = childNode.InnerText;
            else if (childNode.LocalName.Equals("taxonomyURL"))
                this.m_taxonomyURL = childNode.InnerText;
            else if (childNode.LocalName.Equals("countryCode"))
                this.m_countryCode = childNode.InnerText;
            else if (childNode.LocalName.Equals("issuingAuthorityURN"))
                this.m_issuingAuthorityURN = childNode.InnerText;
            else if (childNode.LocalName.Equals("publicIdentifier"))
                this.m_publicIdentifier = childNode.InnerText;
        }
    }

    public string GetIdentifier()
    {
        return this.m_compilationAuthority;
    }

    /// <summary>
    /// The setters only replace the stored string; nothing is written back to the XML node.
    /// </summary>
    public void SetIdentifier(string value)
    {
        this.m_compilationAuthority = value;
    }

    public string GetName()
    {
        return this.m_compilationAuthorityURL;
    }

    public void SetName(string value)
    {
        this.m_compilationAuthorityURL = value;
    }

    /// <summary>
    /// The new modifier hides object.GetType, so a call made through an object-typed reference
    /// still returns the runtime Type and not this string.
    /// </summary>
    public new string GetType()
    {
        return this.m_accountingStandardsOrganizationName;
    }

    public void SetType(string value)
    {
        this.m_accountingStandardsOrganizationName = value;
    }

    /// <summary>
    /// The remaining accessors each map onto one element: Period is
    /// accountingStandardsOrganizationURL, Unit is accountingStandardsName, Value is
    /// accountingStandardsURL, Decimals is taxonomyName, Precision is taxonomyEffectiveDate, Scale
    /// is taxonomyURL, Format is countryCode, Language is issuingAuthorityURN and Source is
    /// publicIdentifier.
    /// </summary>
    public string GetPeriod()
    {
        return this.m_accountingStandardsOrganizationURL;
    }

    public void SetPeriod(string value)
    {
        this.m_accountingStandardsOrganizationURL = value;
    }

    public string GetUnit()
    {
        return this.m_accountingStandardsName;
    }

    public void SetUnit(string value)
    {
        this.m_accountingStandardsName = value;
    }

    public string GetValue()
    {
        return this.m_accountingStandardsURL;
    }

    public void SetValue(string value)
    {
        this.m_accountingStandardsURL = value;
    }

    public string GetDecimals()
    {
        return this.m_taxonomyName;
    }

    public void SetDecimals(string value)
    {
        this.m_taxonomyName = value;
    }

    public string GetPrecision()
    {
        return this.m_taxonomyEffectiveDate;
    }

    public void SetPrecision(string value)
    {
        this.m_taxonomyEffectiveDate = value;
    }

    public string GetScale()
    {
        return this.m_taxonomyURL;
    }

    public void SetScale(string value)
    {
        this.m_taxonomyURL = value;
    }

    public string GetFormat()
    {
        return this.m_countryCode;
    }

    public void SetFormat(string value)
    {
        this.m_countryCode = value;
    }

    public string GetLanguage()
    {
        return this.m_issuingAuthorityURN;
    }

    public void SetLanguage(string value)
    {
        this.m_issuingAuthorityURN = value;
    }

    public string GetSource()
    {
        return this.m_publicIdentifier;
    }

    public void SetSource(string value)
    {
        this.m_publicIdentifier = value;
    }
}
