/*
 * Pairs a text string with the System.Text.Encoding that goes with it.
 */
using System.Text;

internal interface IEncodedText
{
	string GetText();

	Encoding GetEncoding();
}
