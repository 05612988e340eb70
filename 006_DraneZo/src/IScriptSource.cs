/*
 * Supplies script text as a TextReader.
 */
using System.IO;

internal interface IScriptSource
{
    TextReader GetReader();
}
