/*
 * Supplies the console's current standard output writer wherever an ITextOutput is expected.
 */
using System;

    internal sealed class ConsoleWriterProvider : ITextOutput
    {
        [System.Runtime.CompilerServices.SpecialName]
        public System.IO.TextWriter GetWriter()
        {
            return Console.Out;
        }
    }
