/*
 * Holds a font's family name, style name and weight. Values are set in the constructor and read
 * through public getters.
 */
using DraneZo.Facades;
using DraneZo.Text;

internal sealed class FontDescriptor6
{
    private string familyName;
    private string styleName;
    private int weight;

    public FontDescriptor6(string familyName, string styleName, int weight)
    {
        this.familyName = familyName;
        this.styleName = styleName;
        this.weight = weight;
    }

    public string GetFamilyName()
    {
        return this.familyName;
    }

    /// <summary>
    /// The class is sealed, so these protected setters can be called only from inside
    /// FontDescriptor6 itself.
    /// </summary>
    protected void SetFamilyName(string value)
    {
        this.familyName = value;
    }

    public string GetStyleName()
    {
        return this.styleName;
    }

    protected void SetStyleName(string value)
    {
        this.styleName = value;
    }

    public int GetWeight()
    {
        return this.weight;
    }

    protected void SetWeight(int value)
    {
        this.weight = value;
    }
}
