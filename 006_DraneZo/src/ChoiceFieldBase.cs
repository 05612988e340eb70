/*
 * Holds a raw option string and turns it on demand into a list of PatternTemplate entries, one per
 * '|'-separated part. Each part is read as an optional name, an optional language code in
 * parentheses and a descriptor in braces. GetOptions parses the text on first use and caches the
 * list, and SetOptionText drops that cache so the next read parses again. FindOptions filters the
 * cached list, and Load fills the text from XML before the base class loads the rest.
 */
using System;
using System.Collections.Generic;
using System.Xml;

internal sealed class ChoiceFieldBase : ConfigNode
{
    private string? text;

    /// <summary>
    /// Cache of parsed options; null means GetOptions must parse the text again.
    /// </summary>
    private List<PatternTemplate> options;

    public string GetOptionText()
    {
        return this.text;
    }

    public void SetOptionText(string @value)
    {
        this.text = @value;
        // Clearing the cache makes the next GetOptions call parse the new text instead of
        // returning the old entries.
        this.options = null;
    }

    internal IList<PatternTemplate> GetOptions()
    {
        if (this.options == null)
            this.options = ChoiceFieldBase.ParseOptions(this.GetOptionText());
        return this.options;
    }

    /// <summary>
    /// A null criteria yields an empty list, not every option; the list is sized to the total count
    /// up front.
    /// </summary>
    internal List<PatternTemplate> FindOptions(Predicate<PatternTemplate> criteria)
    {
        IList<PatternTemplate> all = this.GetOptions();
        List<PatternTemplate> objList = new List<PatternTemplate>(all.Count);
        if (criteria == null)
            return objList;
        foreach (PatternTemplate item in all)
        {
            if (criteria(item))
                objList.Add(item);
        }
        return objList;
    }

    private static List<PatternTemplate> ParseOptions(string source)
    {
        List<PatternTemplate> optionList = new List<PatternTemplate>();
        // Null or empty text gives an empty list; "a||b" instead gives three entries, the middle
        // one with empty name and descriptor.
        if (string.IsNullOrEmpty(source))
            return optionList;
        foreach (string groupText in source.Split('|'))
            optionList.Add(ChoiceFieldBase.ParseOption(groupText));
        return optionList;
    }

    private static PatternTemplate ParseOption(string? groupText)
    {
        // Example: " Arial (en){bold} " trims to "Arial (en){bold}", '{' at 10, so name "Arial",
        // language "en", descriptor "bold"; a part with no '{' becomes the descriptor with an
        // empty name and null language.
        string str = groupText != null ? groupText.Trim() : string.Empty;
        int num1 = str.IndexOf('{');
        if (num1 < 0)
            return new PatternTemplate(string.Empty, null, str);
        string str1 = str.Substring(0, num1);
        string descriptorPart = str.Substring(num1 + 1);
        // A missing closing brace is tolerated and the descriptor simply runs to the end.
        if (descriptorPart.EndsWith("}", StringComparison.Ordinal))
            descriptorPart = descriptorPart.Substring(0, descriptorPart.Length - 1);
        string str2 = str1.Trim();
        string languageCode = null;
        int num2 = str1.IndexOf('(');
        if (num2 >= 0)
        {
            int num3 = str1.IndexOf(')', num2);
            // Without a ')' after '(' the language stays null, yet the name is still cut at '('.
            if (num3 > num2)
                languageCode = str1.Substring(num2 + 1, num3 - num2 - 1).Trim();
            str2 = str1.Substring(0, num2).Trim();
        }
        return new PatternTemplate(str2, languageCode, descriptorPart);
    }

    /// <inheritdoc />
    public override object Clone()
    {
        ChoiceFieldBase copy = (ChoiceFieldBase)base.Clone();
        string text = this.text;
        // The text is assigned explicitly on the copy.
        copy.text = text;
        return copy;
    }

    /// <inheritdoc />
    internal override void Load(XmlContext dsp, XmlNode input)
    {
        // The text is read before base.Load runs.
        this.text = dsp.GetText(input);
        base.Load(dsp, input);
    }

    /// <inheritdoc />
    internal override ConfigNode ParentNode()
    {
        return new ChoiceFieldBase();
    }

    internal static string GetKindName()
    {
        return "@font-face";
    }

    /// <inheritdoc />
    internal override string GetName()
    {
        return ChoiceFieldBase.GetKindName();
    }
}
