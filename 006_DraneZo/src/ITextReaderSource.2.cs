/*
 * Supplies a System.IO.TextReader for reading text.
 */
using System.Runtime.CompilerServices;

       internal interface ITextReaderSource
    {
        System.IO.TextReader GetReader();
    }
