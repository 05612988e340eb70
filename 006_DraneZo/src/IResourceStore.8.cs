/*
 * Checks, opens, copies and saves serializable resources, and opens raw streams by path.
 */
using System.IO;

internal interface IResourceStore : IFileExporter, IBinarySerializer
{
    bool Exists(string path);
    /// <summary>
    /// Open takes an access mode defined on ISerializable.
    /// </summary>
    ISerializable Open(string path, ISerializable.AccessMode mode);
    Stream OpenStream(string path);
    void Copy(ISerializable source, ISerializable target);
    void Save(ISerializable item, Stream stream);
}
