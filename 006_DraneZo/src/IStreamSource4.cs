/*
 * Loads from a file path or a stream and opens an aamt.
 */
using System.IO;

internal interface IStreamSource4 {
    aamt Open();
    void Load(string path);
    void Load(Stream stream);
}
