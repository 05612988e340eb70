/*
 * Reads a block of given length from a stream, returning a bool.
 */
using System.IO;
internal interface IStreamReader
{
bool ReadBlock(int length, Stream stream);
}
