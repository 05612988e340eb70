/*
 * Supplies a TextWriter that callers can write text output to.
 */
using System.IO;
internal interface IWriterProvider
{
    TextWriter GetWriter();
}
