/*
 * Supplies the TextWriter to write through.
 */
using System.IO;

internal interface ITextSource2
{
    TextWriter GetWriter();
}
