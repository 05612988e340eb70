using System;
using System.IO;
using System.Resources;
using System.Runtime;
using System.Runtime.CompilerServices;
namespace Aspose.Cells
{
    /// <summary>
    /// Wraps a binary channel as a stream.
    /// </summary>
    internal sealed class WrappedStreamWriter : IStreamAccess
    {
        /// <summary>
        /// Reads and writes go through this sink, which keeps the wrapped channel as its target.
        /// </summary>
        private readonly SinkStream sink;

        /// <summary>
        /// Creates the wrapper over a binary channel.
        /// </summary>
        /// <param name="data">The channel to wrap.</param>
        internal WrappedStreamWriter(IBinaryChannel data)
        {
            // A null channel is rejected here, so the sink always has a target.
            sink = new SinkStream(data ?? throw new System.ArgumentNullException(StringTable.xjd(-301607112)));
        }

        /// <summary>
        /// Gets the stream of data.
        /// </summary>
        /// <value>The stream of data.</value>
        [System.Runtime.CompilerServices.SpecialName]
        public Stream OpenStream()
        {
            return sink;
        }

        /// <summary>
        /// Passes the bytes to the wrapped channel.
        /// </summary>
        /// <returns>The result of the wrapped channel.</returns>
        public bool TryWrite(byte[] name)
        {
            // Bypasses the stream and hands the bytes straight to the underlying channel,
            // returning its result.
            return sink.GetTarget().TryWrite(name);
        }
    }
}
