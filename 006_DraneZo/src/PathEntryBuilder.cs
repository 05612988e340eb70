/*
 * Breaks the stored text on spaces and slashes and turns recognized parts into parser objects on
 * the target element. Parts are pushed on a stack and popped, so they are handled last to first.
 * Each part is tried as numeric, then as a special value, then as an available font, then as a
 * pattern. The first match builds its parser and adds it under a fixed key only if that key is not
 * yet present, so for each kind the last such part in the text wins. Parts that match no test are
 * dropped.
 */
using System.Collections;
using System.Security;

#pragma warning disable CS1591
#pragma warning disable CS1570
#pragma warning disable CS1572
#pragma warning disable CS1573
#pragma warning disable CS0108
#pragma warning disable CA2211
#pragma warning disable CA2231
#pragma warning disable CS8613 
#pragma warning disable CA2227 
#pragma warning disable CS8602
#pragma warning disable CS8618
#pragma warning disable CS8604
#pragma warning disable CS8625
internal sealed class PathEntryBuilder : ModelBase
{
    public PathEntryBuilder(string filePath, ReportElement element)
    {
        this.text = filePath;
        this.target = element;
        this.isActive = true;
    }
    public override void __nf63639a1497252807e5ada94(ReportElement element)
    {
    }
    public override void Parse()
    {
        string token;
        Stack stack = new Stack();
        string[] array = UtilityHelpers.SplitWithDelimiters(this.text, new char[]
        {
            ' ',
            '/'
        });
        foreach (string part in array)
        {
            // Trim only decides whether the part is blank; the part itself is pushed untrimmed.
            if (part.Trim().Length > 0)
            {
                stack.Push(part);
            }
        }
        while (stack.Count > 0)
        {
            token = (stack.Pop() as string);
            if (MarkupLoader.IsNumeric(token))
            {
                FormulaField2 entry = new FormulaField2(token, this.target);
                FormulaField2 formula = entry;
                // The numeric text is converted by ParseLength and stored back as a string in
                // value.
                formula.value = UnitParser.ParseLength(StringDecoder2.GetString(1580726158), token).ToString();
                if (!this.target.elements.Contains(StringDecoder2.GetString(1580726158)))
                {
                    this.target.elements.Add(StringDecoder2.GetString(1580726158), entry);
                }
            }
            else if (ValueResolver3.IsSpecialValue(token))
            {
                ValueResolver3 resolver = new ValueResolver3(token, this.target);
                // Parse runs before the key check, so a parser whose key is already taken is still
                // parsed and then left unused.
                resolver.Parse();
                if (!this.target.elements.Contains(StringDecoder2.GetString(1580726174)))
                {
                    this.target.elements.Add(StringDecoder2.GetString(1580726174), resolver);
                }
            }
            else if (FontFamilyMatcher.IsFontAvailable(token))
            {
                FontFamilyMatcher matcher = new FontFamilyMatcher(token, this.target);
                matcher.Parse();
                if (!this.target.elements.Contains(StringDecoder2.GetString(1580726268)))
                {
                    this.target.elements.Add(StringDecoder2.GetString(1580726268), matcher);
                }
            }
            else if (PatternFilter.IsMatch(token))
            {
                PatternFilter filter = new PatternFilter(token, this.target);
                filter.Parse();
                if (!this.target.elements.Contains(StringDecoder2.GetString(1580726202)))
                {
                    this.target.elements.Add(StringDecoder2.GetString(1580726202), filter);
                }
            }
        }
    }
}
#pragma warning restore CS1591
