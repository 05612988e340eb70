/*
 * Named loader that reads content from a Stream or from a file path.
 */
using System.IO;

internal interface IFileLoader
{
    string GetName();
    void Load(Stream p0);
    void LoadFile(string p0);
}
