/// <summary>
/// Holds mutable integer settings with defaults of 255, 12, 96, 10 and 4, each read and written
/// through a same-named method pair with no range checks. Default() returns one static instance
/// created with the type, so changes made through it reach every caller, while new instances are
/// independent.
/// </summary>
internal sealed class RenderSettings
{
    private int m_maxValue = 255;
    private int m_indent = 12;
    private int m_dpi = 96;
    private int m_lineSpacing = 10;
    private int m_margin = 4;

    public RenderSettings()
    {
    }

    #region Singleton
    private static readonly RenderSettings __instance = new RenderSettings();
    #endregion

    public int MaxValue()
    {
        return m_maxValue;
    }

    public void MaxValue(int value)
    {
        m_maxValue = value;
    }

    public int Indent()
    {
        return m_indent;
    }

    public void Indent(int value)
    {
        m_indent = value;
    }

    public int Dpi()
    {
        return m_dpi;
    }

    public void Dpi(int value)
    {
        m_dpi = value;
    }

    public int LineSpacing()
    {
        return m_lineSpacing;
    }

    public void LineSpacing(int value)
    {
        m_lineSpacing = value;
    }

    public int Margin()
    {
        return m_margin;
    }

    public void Margin(int value)
    {
        m_margin = value;
    }

    public static RenderSettings Default()
    {
        return __instance;
    }
}
