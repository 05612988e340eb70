/*
 * Detects long options, which start with two hyphens and have at least one more character, so "--"
 * alone is not one.
 */
using System.Runtime.CompilerServices;

internal sealed class OptionSyntax
{
    private readonly PdfDocumentContext context;

    public OptionSyntax(PdfDocumentContext a)
    {
        this.context = a;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsLongOption(string a)
    {
        if (a.Length <= 2) {
            return false;
        }

        if (a[0] != '-') {
            return false;
        }

        return a[1] == '-';
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static bool IsLongOption(AttributeKey3 a)
    {
        if (a.GetLength() <= 2) {
            return false;
        }

        // 45 is the character code of '-', so this overload makes the same test on key codes.
        if (a[0] != 45) {
            return false;
        }

        return a[1] == 45;
    }
}
