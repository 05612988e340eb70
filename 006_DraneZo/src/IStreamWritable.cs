/*
 * Committable contract that writes itself to a stream and takes abhn options.
 */
using System.IO;

internal interface IStreamWritable : ICommittable
{
    void WriteTo(Stream stream);
    void SetOptions(abhn options);
}
