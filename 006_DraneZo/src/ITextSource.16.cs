/*
 * Opens its content as a TextReader.
 */
using System.IO;

interface ITextSource
{
	TextReader OpenText();
}
