/*
 * Loads a table from a path or a stream and returns it as an IRangeProvider3.
 */
using System.IO;

internal interface IResourceTable
{
    IRangeProvider3 GetTable();
    void Load(string path);
    void Load(Stream stream);
}
