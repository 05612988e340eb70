internal sealed class FontInfo
{
    private string family;

    private string subfamily;

    private string fullName;

    private string postScriptName;

    private string copyright;

    private double scale;

    private bool isFixed;

    private double minX;

    private double maxX;

    public string GetFamily()
    {
        return family;
    }

    public void SetFamily(string value)
    {
        family = value;
    }

    public string GetSubfamily()
    {
        return subfamily;
    }

    public void SetSubfamily(string value)
    {
        subfamily = value;
    }

    public string GetFullName()
    {
        return fullName;
    }

    public void SetFullName(string value)
    {
        fullName = value;
    }

    public string GetPostScriptName()
    {
        return postScriptName;
    }

    public void SetPostScriptName(string value)
    {
        postScriptName = value;
    }

    public string GetCopyright()
    {
        return copyright;
    }

    public void SetCopyright(string value)
    {
        copyright = value;
    }

    public double GetScale()
    {
        return scale;
    }

    public void SetScale(double value)
    {
        scale = value;
    }

    public bool GetIsFixed()
    {
        return isFixed;
    }

    public void SetIsFixed(bool value)
    {
        isFixed = value;
    }

    public double GetMinX()
    {
        return minX;
    }

    public void SetMinX(double value)
    {
        minX = value;
    }

    public double GetMaxX()
    {
        return maxX;
    }

    public void SetMaxX(double value)
    {
        maxX = value;
    }
}
