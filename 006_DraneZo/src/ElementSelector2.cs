/// <summary>
/// Picks one FontFile2 from a provider's parts by family name, by position, or by either one when
/// both setters have been called.
/// </summary>
internal sealed class ElementSelector2 : IPatternCompiler
{
    private string name;
    /// <summary>
    /// These flags let a name or index of any value, null or zero included, count as a real
    /// criterion.
    /// </summary>
    private bool hasName;

    private int index;

    private bool hasIndex;

    public ElementSelector2(string name)
    {
        SetName(name);
    }

    public ElementSelector2(int index)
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

    /// <summary>
    /// Walks the parts in order and returns the first whose family name matches or whose zero-based
    /// position equals the index. With index 2 and no name, the third part is returned. It returns
    /// null when nothing matches, including when there are no parts.
    /// </summary>
    public FontFile2 Compile(IPartsProvider provider)
    {
        int position = 0;
        foreach (FontFile2 font in provider.GetParts())
        {
            if (hasName && font.GetFamilyName() == name)
            {
                return font;
            }
            if (hasIndex && position == index)
            {
                return font;
            }

            position++;
        }

        return null;
    }
}
