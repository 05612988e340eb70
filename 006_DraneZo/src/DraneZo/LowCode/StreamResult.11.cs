/*
 * Wraps a stream produced by an operation as a result whose flags report a stream, so ToStream
 * returns the wrapped stream and ToFile returns null.
 */
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Stream that represents result of operation.
    /// </summary>
    public sealed class StreamResult : IOperationResult
    {
        private Stream data;

        /// <summary>
        /// Internal, so instances come from the library itself, for example Splitter wrapping each
        /// output stream.
        /// </summary>
        internal StreamResult(Stream outPut)
        {
            data = outPut;
        }

        /// <inheritdoc />
        public bool IsFile
        {
            get => false;
        }

        /// <inheritdoc />
        public bool IsStream
        {
            get => true;
        }

        /// <inheritdoc />
        public bool IsString
        {
            get => false;
        }

        /// <inheritdoc />
        public object Data
        {
            get => data;
        }

        /// <inheritdoc />
        public string ToFile()
        {
            if (IsFile)
            {
                return Data as string;
            }

            return null;
        }

        /// <inheritdoc />
        public Stream ToStream()
        {
            return Data as Stream;
        }
    }
}
