/*
 * Supplies a TextReader for reading text.
 */
using System.IO;

internal interface IReaderSource
{
    TextReader GetReader();
}
