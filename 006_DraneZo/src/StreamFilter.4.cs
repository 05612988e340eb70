/*
 * Abstract stream stage that wraps an input stream as a filtered stream and processes a stream
 * context. Both members are internal to the assembly.
 */
using System.IO;

abstract class StreamFilter {
  internal abstract Stream Filter(Stream input);
  internal abstract void Process(StreamContext context);
}
