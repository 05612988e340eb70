/*
 * Writes the numbered page into an output stream and returns a Boolean.
 */
using System.IO;

internal interface IStreamReader3 {
    bool ReadInto(int pageNo, Stream output);
}
