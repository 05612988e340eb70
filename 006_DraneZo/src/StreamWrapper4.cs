/*
 * Wraps a stream as a result source, returning it unchanged along with a default result kind.
 */
using System.IO;

#nullable disable
internal sealed class StreamWrapper4 : IResultSource
{
  private Stream stream;

  public StreamWrapper4(Stream stream) => this.stream = stream;

  public ArgumentKind GetResult() => default;

  public Stream GetStream() => this.stream;
}
