/*
 * Supplies a charset name string and a System.Text.Encoding object.
 */
using System.Text;

internal interface IEncodingSource
{
    string GetCharsetName();
    Encoding GetEncoding();
}
