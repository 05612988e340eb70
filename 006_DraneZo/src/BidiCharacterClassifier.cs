/// <summary>
/// Classifies a single UTF-16 char as right-to-left or not by testing it against a fixed set of
/// individual code points and inclusive code-point ranges; it keeps no state and needs no call
/// order.
/// </summary>
internal static class BidiCharacterClassifier
{
    /// <summary>
    /// A code point beyond the Basic Multilingual Plane arrives as two surrogate halves, and
    /// neither half falls in any listed case, so the result is false.
    /// </summary>
    public static bool IsRightToLeft(char ch)
    {
        switch (ch)
        {
            case '\u05be':
            case '\u05c0':
            case '\u05c3':
            case '\u05c6':
            case >= '\u05d0' and <= '\u05ea':
            case >= '\u05f0' and <= '\u05f4':
            case '\u0608':
            case '\u060b':
            case '\u060d':
            case '\u061b':
            case >= '\u061e' and <= '\u064a':
            case >= '\u066d' and <= '\u066f':
            case >= '\u0671' and <= '\u06d5':
            case >= '\u06e5' and <= '\u06e6':
            case >= '\u06ee' and <= '\u06ef':
            case >= '\u06fa' and <= '\u070d':
            case '\u0710':
            case >= '\u0712' and <= '\u072f':
            case >= '\u074d' and <= '\u07a5':
            case '\u07b1':
            case >= '\u07c0' and <= '\u07ea':
            case >= '\u07f4' and <= '\u07f5':
            case '\u07fa':
            case >= '\u0800' and <= '\u0815':
            case '\u081a':
            case '\u0824':
            case '\u0828':
            case >= '\u0830' and <= '\u083e':
            case >= '\u0840' and <= '\u0858':
            case '\u085e':
            case '\u200f':
            case '\ufb1d':
            case >= '\ufb1f' and <= '\ufb28':
            case >= '\ufb2a' and <= '\ufb36':
            case >= '\ufb38' and <= '\ufb3c':
            case '\ufb3e':
            case >= '\ufb40' and <= '\ufb41':
            case >= '\ufb43' and <= '\ufb44':
            case >= '\ufb46' and <= '\ufbc1':
            case >= '\ufbd3' and <= '\ufd3d':
            case >= '\ufd50' and <= '\ufd8f':
            case >= '\ufd92' and <= '\ufdc7':
            case >= '\ufdf0' and <= '\ufdfc':
            case >= '\ufe70' and <= '\ufe74':
            case >= '\ufe76' and <= '\ufefc':
                return true;
        }

        // Reached for any char outside every listed case, including the null char and all ASCII.
        return false;
    }
}
