/*
 * Writes a page state to a TextWriter and returns a write result.
 */
using System.IO;

internal interface IPageWriter
{
    IWriteResult Write(IPageState state, TextWriter writer);
}
