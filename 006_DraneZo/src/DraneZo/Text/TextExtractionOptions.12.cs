/*
 * Holds a text formatting mode chosen at construction and a scale factor that starts at 1.0 and
 * has negative assignments turned back into 1.0.
 */
namespace DraneZo.Text;

public sealed class TextExtractionOptions : TextOptions
{
    private TextFormattingMode formattingMode;

    private double scaleFactor;

    public TextFormattingMode FormattingMode
    {
        get
        {
            return formattingMode;
        }
        set
        {
            formattingMode = value;
        }
    }

    public double ScaleFactor
    {
        get
        {
            return scaleFactor;
        }
        set
        {
            // Only negative values fall back to 1.0; zero and positive values are stored as given,
            // so -0.5 stores 1.0 while 0 stores 0.
            scaleFactor = ((value < 0.0) ? 1.0 : value);
        }
    }

    public TextExtractionOptions(TextFormattingMode formattingMode)
    {
        this.formattingMode = formattingMode;
        scaleFactor = 1.0;
    }

    public enum TextFormattingMode
    {
        Pure,
        Raw,
        Flatten,
        MemorySaving
    }
}
