/*
 * Pairs a name string with a System.Text Encoding for callers.
 */
using System.Text;

internal interface ITextEncodingInfo
{
    string GetName();

    Encoding GetEncoding();
}
