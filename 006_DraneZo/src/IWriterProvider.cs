/*
 * Supplies a System.IO TextWriter through one GetWriter call.
 */
using System.IO;
internal interface IWriterProvider
{
    TextWriter GetWriter();
}
