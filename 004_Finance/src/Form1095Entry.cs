/*
 * Reads an XML element into a month code and three string values, and exposes them through plain
 * getters and setters. Each child node is matched by local name against four table strings. A
 * child with an unmatched name is ignored, and a repeated name overwrites the earlier value.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using Aspose.Finance.Ofx.Tax1095;

internal sealed class Form1095Entry
{
    private MonthCdType monthCode;
    private string firstValue;
    private string secondValue;
    private string thirdValue;

    internal Form1095Entry(XmlNode data)
    {
        foreach (XmlNode node in data.ChildNodes)
        {
            if (node.LocalName.Equals(StringTable2.fmp(1901576173)))
            {
                // Enum.Parse throws if the text does not name a MonthCdType member; for example,
                // empty text fails.
                this.monthCode = (MonthCdType) Enum.Parse(typeof(MonthCdType), node.InnerText);
                continue;
            }
            if (node.LocalName.Equals(StringTable2.fmp(1901572573)))
            {
                // Values are kept as raw inner text, with no trimming or conversion.
                this.firstValue = node.InnerText;
                continue;
            }
            if (node.LocalName.Equals(StringTable2.fmp(1901572595)))
            {
                this.secondValue = node.InnerText;
                continue;
            }
            if (node.LocalName.Equals(StringTable2.fmp(1901572587)))
            {
                this.thirdValue = node.InnerText;
            }
        }
    }

    public MonthCdType GetMonthCode()
    {
        return this.monthCode;
    }

    public void SetMonthCode(MonthCdType value)
    {
        this.monthCode = value;
    }

    public string GetFirstValue()
    {
        return this.firstValue;
    }

    public void SetFirstValue(string value)
    {
        this.firstValue = value;
    }

    public string GetSecondValue()
    {
        return this.secondValue;
    }

    public void SetSecondValue(string value)
    {
        this.secondValue = value;
    }

    public string GetThirdValue()
    {
        return this.thirdValue;
    }

    public void SetThirdValue(string value)
    {
        this.thirdValue = value;
    }
}
