/*
 * Yields a TextReader for reading the source's text.
 */
using System.IO;

internal interface ITextSource2
{
    TextReader GetReader();
}
