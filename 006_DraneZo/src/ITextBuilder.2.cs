/*
 * Builds a string using a supplied StringBuilder.
 */
using System.Text;

internal interface ITextBuilder
{
    string BuildText(StringBuilder p0);
}
