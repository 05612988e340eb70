/*
 * Contract that pairs a name with a text encoding.
 */
using System.Text;

internal interface IEncodingSource
{
	string GetName();

	Encoding GetEncoding();
}
