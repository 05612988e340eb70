/*
 * Produces a string from a StringBuilder that the caller supplies.
 */
using System.Text;

internal interface ITextExtractor
{
	string Extract(StringBuilder builder);
}
