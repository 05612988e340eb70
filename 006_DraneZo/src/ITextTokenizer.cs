/*
 * Exposes text together with its tokens and characters, and maps single characters.
 */
using System.Diagnostics.CodeAnalysis;

internal interface ITextTokenizer
{
    string GetText();

    char MapChar(char index);

    string[] GetTokens();

    char[] GetChars();
}
