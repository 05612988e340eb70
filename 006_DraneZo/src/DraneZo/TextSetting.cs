/*
 * Holds one mutable text value and exposes it as a single entry that pairs a fixed key from
 * StringDecoder2 with the current text; BuildLinkEntries always returns an empty array.
 */
namespace DraneZo;

internal sealed class TextSetting : IResources
{
    private string text;

    internal TextSetting(string text)
    {
        this.text = text;
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public ItemDescriptor2[] BuildEntries()
    {
        return new ItemDescriptor2[1]
        {
            new ItemDescriptor2(StringDecoder2.GetString(1580719538), text)
        };
    }

    public ItemDescriptor4[] BuildLinkEntries()
    {
        return new ItemDescriptor4[0];
    }
}
