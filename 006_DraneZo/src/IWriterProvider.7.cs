/*
 * Supplies a TextWriter that callers write their output to.
 */
using System.IO;

internal interface IWriterProvider {
TextWriter GetWriter();
}
