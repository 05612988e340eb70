/*
 * Serializes into a supplied StringBuilder and also returns a string.
 */
using System.Text;

internal interface ITextSerializer2
{
	string Serialize(StringBuilder builder);
}
