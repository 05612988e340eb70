/*
 * Declares reading a wie from a stream.
 */
using System.IO;
using DraneZo;

internal interface IStreamParser
{
    wie Read(System.IO.Stream stream);
}
