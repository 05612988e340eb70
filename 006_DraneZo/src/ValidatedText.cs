/*
 * Holds one text value, empty by default, and reports it as property pairs: a pair carrying the
 * text, preceded by an extra pair when the text begins or ends with a space. It reports no slices.
 */
using System.Collections.Generic;

internal sealed class ValidatedText : IPairProvider
{
    private string text = string.Empty;

    public ValidatedText()
    {
    }

    public string GetText()
    {
        return this.text;
    }

    public void SetText(string value)
    {
        this.text = value;
    }

    public PropertyValue[] GetPairs()
    {
        List<PropertyValue> list = new List<PropertyValue>();
        // The length check comes first so that indexing never runs on empty text; " a" and "a "
        // add the extra pair, "a" does not.
        if (this.text.Length > 0 && (this.text[0] == ' ' || this.text[this.text.Length - 1] == ' '))
        {
            PropertyValue item = new PropertyValue(StringTable.cpps(-1036686899), StringTable.cpps(-1036684173), StringTable.cpps(-1036693332), string.Empty);
            list.Add(item);
        }
        PropertyValue item2 = new PropertyValue(StringTable.cpps(-1036670470), this.text);
        list.Add(item2);
        return list.ToArray();
    }

    public ChildItem[] GetSlices()
    {
        return new ChildItem[0];
    }
}
