/*
 * Opens a TextReader over a text source.
 */
using System.IO;
internal interface ITextSource
{
    TextReader OpenReader();
}
