/*
 * Sets up a FormatBase for the given context with empty text, a palette taken from
 * ColorPalette3.gcd, and initial values passed to base setters.
 */
using Aspose.Finance.Xbrl;
using System.Reflection.Emit;
using Aspose.Finance;

internal sealed class TextFormat : FormatBase
{
    public TextFormat(ContextInfo context)
        : base(context)
    {
        // Calls abs with FillMode 0 and then with false, before abt and abu with false. The
        // position and fillMode fields and the four flag fields keep their defaults here.
        abs((FillMode)0);
        abs(false);
        abt(false);
        abu(false);
        text = string.Empty;
        palette = ColorPalette3.gcd;
    }

    private readonly ColorPalette3 palette;
    private string text;
    private TextPosition position;
    private bool firstFlag;
    private bool secondFlag;
    private FillMode fillMode;
    private bool thirdFlag;
    private bool fourthFlag;
}
