/// <summary>
/// Picks a font from a provider, either by family name or by zero-based position, depending on
/// which setter has run.
/// </summary>
internal sealed class ItemSelector : ITransformer
{
    private string name;
    
    private bool hasName;
    
    private int index;
    
    private bool hasIndex;
    
    public ItemSelector(string name)
    {
        SetName(name);
    }
    
    public ItemSelector(int index)
    {
        SetIndex(index);
    }
    
    public string GetName()
    {
        return this.name;
    }
    
    public void SetName(string value)
    {
        this.name = value;
        this.hasName = true;
    }
    
    public int GetIndex()
    {
        return this.index;
    }
    
    public void SetIndex(int value)
    {
        this.index = value;
        this.hasIndex = true;
    }
    
    public FontFile3 Select(IChildNodeProvider provider)
    {
        int num = 0;
        // Fonts are scanned in provider order, and the first case-sensitive name match or the font
        // at position index wins. With index 2 and fonts A, B, C the result is C. When neither
        // matches, the result is null.
        foreach (FontFile3 font in provider.GetFonts())
        {
            if (this.hasName && font.GetFamilyName() == this.name)
            {
                return font;
            }
            if (this.hasIndex && num == this.index)
            {
                return font;
            }
            num++;
        }
        return null;
    }
}
