/*
 * Supplies a name together with a System.Text.Encoding instance.
 */
using System.Text;

internal interface IEncodingProvider
{
    string GetName();
    System.Text.Encoding GetEncoding();
}
