/*
 * Supplies a TextWriter.
 */
using System.IO;

internal interface IWriterProvider
{
    TextWriter GetWriter();
}
