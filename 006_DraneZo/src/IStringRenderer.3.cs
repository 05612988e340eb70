/*
 * Produces a string from a StringBuilder.
 */
using System.Text;

internal interface IStringRenderer
{
    string Render(StringBuilder builder);
}
