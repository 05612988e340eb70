/*
 * Pairs an encoding name with a System.Text.Encoding instance.
 */
using System.Text;

internal interface ISourceEncoding
{
    string GetName();
    Encoding GetEncoding();
}
