/*
 * Provides a source description, an openable stream, a length and a readiness check.
 */
using System.IO;

internal interface IStreamProvider3
{
    SourceInfo GetSource();
    Stream OpenStream();
    int GetLength();
    bool IsReady();
}
