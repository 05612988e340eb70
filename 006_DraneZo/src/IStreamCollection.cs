/*
 * Writes the item at an index to an output stream and reports the outcome as a bool.
 */
using System.IO;

internal interface IStreamCollection
{
    bool WriteToStream(int index, Stream output);
}
