/*
 * Extracts text using a caller-supplied StringBuilder and also returns a string.
 */
using System.Text;

internal interface ITextExtractor2
{
    string ExtractText(StringBuilder builder);
}
