/*
 * Resettable sink that accepts streams and can be attached to an error host.
 */
using System.IO;

internal interface IStreamSink : IResettable3
{
    void WriteStream(Stream stream);

    void Attach(ErrorHost host);
}
