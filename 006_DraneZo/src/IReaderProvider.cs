/*
 * Declares opening a TextReader without any arguments.
 */
using System.IO;

internal interface IReaderProvider
{
    TextReader OpenReader();
}
