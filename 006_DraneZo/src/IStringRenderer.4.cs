/*
 * Produces a string from the contents of a string builder.
 */
using System.Text;

internal interface IStringRenderer
{
	string Render(StringBuilder builder);
}
