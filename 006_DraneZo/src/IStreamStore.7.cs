/*
 * Text store that also hands out named streams and accepts a stream.
 */
using System.IO;

internal interface IStreamStore : ITextStore {
Stream GetStream(string name);
void SetStream(Stream stream);
}
