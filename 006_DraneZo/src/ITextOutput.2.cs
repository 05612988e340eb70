/*
 * Hands out the TextWriter that output goes to.
 */
using System.IO;

internal interface ITextOutput
{
    TextWriter GetWriter();
}
