/*
 * Hands out the process's standard console output as the writer for IWriterSource.
 */
using System;
using System.IO;

internal sealed class ConsoleOutputProvider : IWriterSource
{
    public TextWriter GetWriter()
    {
        TextWriter writer = Console.Out;
        return writer;
    }
}
