/// <summary>
/// Holds an integer code read from a token. On Emit, only -3, 1 and 3 set a default LutCodec color
/// profile on the render context, and other codes, including the unset -1, change nothing. ToString
/// writes the code into a looked-up template.
/// </summary>
internal sealed class IntegerOperand : ValueBase3
{
    private int PageType = -1;

    public override string Prefix()
    {
        return StringTable5.Lookup(-844201816);
    }

    public int GetValue()
    {
        return PageType;
    }

    public void SetValue(int value)
    {
        PageType = value;
    }

    public override int ParseValue(string k)
    {
        // "ab12c" yields 12.
        PageType = int.Parse(k.Substring(2, k.Length - 1 - 2));
        return 0;
    }

    public override void Emit(RenderContext2 imageBuilder)
    {
        if (PageType == -3 ||
            PageType == 1 ||
            PageType == 3)
        {
            ColorProfile f = LutCodec.CreateDefault(PageType);
            imageBuilder.SetColorProfile(f);
        }
    }

    public override string ToString()
    {
        string SAVETO = ValueBase3.Separator +
                        StringTable5.Lookup(-844201794).Replace(
                            StringTable5.Lookup(-844751025), PageType.ToString());
        return SAVETO;
    }
}
