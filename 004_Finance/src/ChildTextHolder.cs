/*
 * Reads up to nine text values from the child elements of an XML node and holds them as strings,
 * each with a getter and a setter. The constructor matches each child's local name against nine
 * names from StringTable2 and stores that child's inner text in the matching field. The setters
 * change only the stored string, not the node.
 */
using Aspose.Finance.Xbrl;
internal sealed class ChildTextHolder
{
    private string firstText;
    private string secondText;
    private string thirdText;
    private string fourthText;
    private string fifthText;
    private string sixthText;
    private string seventhText;
    private string eighthText;
    private string ninthText;
    /// <summary>
    /// The node must not be null; a node with no children leaves all nine fields null.
    /// </summary>
    internal ChildTextHolder(System.Xml.XmlNode node)
    {
        // Children are read in document order and unmatched ones are ignored; when a name repeats,
        // the last occurrence wins because each match overwrites the field.
        foreach (System.Xml.XmlNode child in node.ChildNodes)
        {
            // The comparison is ordinal and case-sensitive on the local name, so namespace
            // prefixes do not affect matching.
            if (child.LocalName.Equals(StringTable2.fmp(1901572356)))
            {
                // InnerText joins all descendant text, so nested markup inside a child is
                // flattened into one string.
                this.firstText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901576010)))
            {
                this.secondText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901579458)))
            {
                this.thirdText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901579695)))
            {
                this.fourthText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901579611)))
            {
                this.fifthText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901579635)))
            {
                this.sixthText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901579644)))
            {
                this.seventhText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901579624)))
            {
                this.eighthText = child.InnerText;
            }
            else if (child.LocalName.Equals(StringTable2.fmp(1901572119)))
            {
                this.ninthText = child.InnerText;
            }
        }
    }

    /// <summary>
    /// Each getter returns null when the node had no child with the matching name and no setter has
    /// been called.
    /// </summary>
    public string GetFirstText()
    {
        return this.firstText;
    }

    public void SetFirstText(string value)
    {
        this.firstText = value;
    }

    public string GetSecondText()
    {
        return this.secondText;
    }

    public void SetSecondText(string value)
    {
        this.secondText = value;
    }

    public string GetThirdText()
    {
        return this.thirdText;
    }

    public void SetThirdText(string value)
    {
        this.thirdText = value;
    }

    public string GetFourthText()
    {
        return this.fourthText;
    }

    public void SetFourthText(string value)
    {
        this.fourthText = value;
    }

    public string GetFifthText()
    {
        return this.fifthText;
    }

    public void SetFifthText(string value)
    {
        this.fifthText = value;
    }

    public string GetSixthText()
    {
        return this.sixthText;
    }

    public void SetSixthText(string value)
    {
        this.sixthText = value;
    }

    public string GetSeventhText()
    {
        return this.seventhText;
    }

    public void SetSeventhText(string value)
    {
        this.seventhText = value;
    }

    public string GetEighthText()
    {
        return this.eighthText;
    }

    public void SetEighthText(string value)
    {
        this.eighthText = value;
    }

    public string GetNinthText()
    {
        return this.ninthText;
    }

    public void SetNinthText(string value)
    {
        this.ninthText = value;
    }
}
