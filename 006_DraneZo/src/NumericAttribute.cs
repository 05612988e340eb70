/// <summary>
/// Holds one integer. Parsing strips the first two characters and the last one before calling
/// int.Parse. ToString puts the value into a template placeholder after a shared prefix. The render
/// method hands the context a value built by ValueFactory2 from the integer.
/// </summary>
internal sealed class NumericAttribute : ValueBase3
{
    private int value;

    [System.Runtime.CompilerServices.SpecialName]
    public override string __n50c225292431c851574b6944()
    {
        return StringTable5.Lookup(-844198651);
    }

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int newValue)
    {
        value = newValue;
    }

    public override int __ne5cbf22f514bc882420a4859(string text)
    {
        // For the text "ab123c" the substring starts at index 2 with length 6 - 1 - 2 = 3, giving
        // "123". Text shorter than three characters throws, and non-digits make int.Parse throw
        // FormatException.
        string number = text.Substring(2, text.Length - 1 - 2);
        value = int.Parse(number);
        // Returns 0 whenever parsing does not throw.
        return 0;
    }

    public override void __nfb71485d045625c5a277091d(RenderContext2 context)
    {
        luz created = (luz)ValueFactory2.fxaw(value);
        context.__nd0a1f6cd7c58b7c87404c9d8(created);
    }

    public override string ToString()
    {
        string prefix = ValueBase3.bmms;
        string template = StringTable5.Lookup(-844198645);
        string placeholder = StringTable5.Lookup(-844751025);
        return prefix + template.Replace(placeholder, value.ToString());
    }
}
