/*
 * Produces a string from a StringBuilder that the caller supplies.
 */
using System.Text;

internal interface ITextBuilder
{
    string Render(StringBuilder builder);
}
