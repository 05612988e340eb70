/*
 * Supplies text together with its Encoding.
 */
using System.Text;

internal interface ITextSource
{
	string GetText();
	Encoding TextEncoding();
}
