/*
 * Pairs an encoder name with a .NET text Encoding.
 */
using System.Text;

internal interface ITextEncoder
{
    string GetName();

    Encoding GetEncoding();
}
