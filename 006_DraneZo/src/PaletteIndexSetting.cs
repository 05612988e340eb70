/// <summary>
/// A named setting holding one integer, which Write applies as the image data mode. Parse takes the
/// characters between the first two and the last one, so "xy17z" gives 17, while any
/// three-character token gives 0. Parse always returns 0.
/// </summary>
internal sealed class PaletteIndexSetting : ValueBase3
{
    private int number;
    
    [System.Runtime.CompilerServices.SpecialName]
    public override string Name()
    {
        return StringTable5.Lookup(-844198203);
    }
    
    public int GetNumber()
    {
        return number;
    }
    
    public void SetNumber(int value)
    {
        number = value;
    }
    
    public override int Parse(string token)
    {
        if (token.Length == 3)
        {
            number = 0;
        }
        else
        {
            number = int.Parse(token.Substring(2, token.Length - 1 - 2));
        }
        return 0;
    }
    
    public override void Write(RenderContext2 e)
    {
        e.GetImageData().set_Mode(number);
    }
    
    public override string ToString()
    {
        string prefix = ValueBase3.Prefix;
        string template = StringTable5.Lookup(-844198197);
        string oldValue = StringTable5.Lookup(-844751025);
        return prefix + template.Replace(oldValue, number.ToString());
    }
}
