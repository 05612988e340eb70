/*
 * Holds the stream it was given and hands it back unchanged, reporting its kind as
 * NodeKind6.Stream.
 */
using System.IO;

internal sealed class StreamSource3 : IItemHolder {
    private Stream stream;
    public StreamSource3(Stream stream) { this.stream = stream; }

    public NodeKind6 StreamKind { get { return NodeKind6.Stream; } }

    public Stream GetStream() { return this.stream; }
}
