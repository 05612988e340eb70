/*
 * Single-method source handing out a TextReader.
 */
using System.IO;

internal interface ITextSource {
    TextReader GetReader();
}
