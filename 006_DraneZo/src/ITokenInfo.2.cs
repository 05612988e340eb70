/*
 * Describes one token by character, kind, span, weight, line and column.
 */
using DraneZo.Text;

internal interface ITokenInfo
{
    char GetChar();

    GlyphInfo2 GetKind();

    GlyphRun GetSpan();

    double GetWeight();

    int GetLine();

    int GetColumn();
}
