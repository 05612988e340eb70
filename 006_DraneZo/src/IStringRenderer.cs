/*
 * Renders a string from a given StringBuilder.
 */
using System.Text;

internal interface IStringRenderer
{
    string Render(StringBuilder builder);
}
