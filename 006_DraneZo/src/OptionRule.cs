/*
 * Parses a separator-split spec into a type name and one or two values, and matches data whose
 * type entry equals that name. A nested factory builds a rule from an id and a spec string.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal sealed partial class OptionRule : OptionRuleBase
{
    private string typeName;

    protected override void ParseSpec(string pageExpr)
    {
        // The first token is the type name. One token throws, two set only primaryValue, and three
        // or more set both values while any further tokens are ignored.
        string[] expr = Regex.Split(pageExpr, TemplateEngine.filterSeparator);
        typeName = expr[0];

        if (expr.Length == 1)
        {
            throw new ArgumentException(StringTable5.Lookup(-843822915));
        }
        else if (expr.Length >= 3)
        {
            primaryValue = TemplateEngine.ReplaceSpecialChars(expr[1]);
            secondaryValue = TemplateEngine.ReplaceSpecialChars(expr[2]);
        }
        else
        {
            primaryValue = TemplateEngine.ReplaceSpecialChars(expr[1]);
        }
    }

    protected override bool Matches(Dictionary<string, object> dataDict)
    {
        // The dictionary indexer throws if the key is absent; a present but null value gives
        // false.
        object val = dataDict[TYPE_KEY];
        return (val != null) && val.Equals(typeName);
    }

    public string ToFilterString()
    {
        return StringTable5.Lookup(-844751017) + TYPE_KEY + StringTable5.Lookup(-843822729) + typeName + StringTable5.Lookup(-844751289);
    }

    internal sealed class OptionRuleFactory : TemplateEngine.IFilter
    {
        public TemplateEngine.ITemplateNode Create(string aid, string str)
        {
            return new OptionRule(aid, str);
        }

        public string GetName()
        {
            return StringTable5.Lookup(-843822934);
        }
    }
}
