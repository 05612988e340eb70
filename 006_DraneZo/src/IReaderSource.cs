/*
 * Single-method source that returns a TextReader.
 */
using System.IO;

internal interface IReaderSource
{
	TextReader OpenReader();
}
