/*
 * Holds a text formatting mode, fixed at construction but changeable later, and a scale factor
 * that starts at 1.0 and is never stored as a negative number.
 */
namespace DraneZo.Text;

public sealed class TextExtractionOptions : TextOptions
{
    public enum TextFormattingMode
    {
        Pure,
        Raw,
        Flatten,
        MemorySaving
    }

    private TextFormattingMode m_formattingModeType;

    private double m_ScaleFactor;

    public TextFormattingMode FormattingMode
    {
        get
        {
            return m_formattingModeType;
        }
        set
        {
            m_formattingModeType = value;
        }
    }

    public double ScaleFactor
    {
        get
        {
            return m_ScaleFactor;
        }
        set
        {
            // A negative value is replaced by 1.0 rather than clamped to zero; for example -2
            // stores 1.0, while 0 is kept as 0.
            m_ScaleFactor = ((value < 0f) ? 1.0 : value);
        }
    }

    public TextExtractionOptions(TextFormattingMode formattingMode)
    {
        m_formattingModeType = formattingMode;
        m_ScaleFactor = 1.0;
    }
}
