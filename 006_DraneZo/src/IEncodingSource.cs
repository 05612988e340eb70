/*
 * Gives a finished string from Complete, and an Encoding.
 */
using System.Text;

internal interface IEncodingSource
{
  string Complete();

  Encoding GetEncoding();
}
