/*
 * Describes a weight rule made of an EastAsianLayoutProperty source and a WheightRuleType. It
 * exposes both as name-value pairs with no child rules, and writes them as a single attribute.
 */
using System.Collections.Generic;
using Aspose.Doc.ML;

internal sealed class WeightRuleWriter : IStyleCatalog
{
    private EastAsianLayoutProperty source;

    private WheightRuleType ruleType;

    public EastAsianLayoutProperty GetSource()
    {
        return source;
    }

    public void SetSource(EastAsianLayoutProperty value)
    {
        source = value;
    }

    public WheightRuleType GetRuleType()
    {
        return ruleType;
    }

    public void SetRuleType(WheightRuleType value)
    {
        ruleType = value;
    }

    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> l = new List<NameValuePair2>();
        l.Add(new NameValuePair2(StringTable5.Lookup(-844727135), source));
        l.Add(NameValuePair2.FromEnum<WheightRuleType>(StringTable5.Lookup(-844726284), ruleType));
        return l.ToArray();
    }

    public ChildNode2[] GetRules()
    {
        return new ChildNode2[] { };
    }

    internal void WriteRule(ContentWriter writer)
    {
        // A set source takes precedence, and its value is written formatted. Without one, the
        // attribute gets a fixed value only when the rule type is None, and any other rule type
        // writes nothing.
        if (source != null)
        {
            writer.WriteAttribute(new XmlAttribute2(StringTable5.Lookup(-844736841), NumberFormatting.FormatWithSpace(source.GetValue())));
        }
        else if (ruleType == WheightRuleType.None)
        {
            writer.WriteAttribute(new XmlAttribute2(StringTable5.Lookup(-844736841), StringTable5.Lookup(-844740210)));
        }
    }
}
