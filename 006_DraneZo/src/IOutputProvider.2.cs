/*
 * Declares one method that returns the TextWriter to write output to.
 */
using System.IO;
using DraneZo;

internal interface IOutputProvider
{
    TextWriter GetOutput();
}
