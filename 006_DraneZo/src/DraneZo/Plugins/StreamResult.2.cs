/*
 * Reports an operation's output as a stream: the flags mark it as stream-only, and both Data and
 * ToStream return the stream passed in.
 */
namespace DraneZo.Plugins
{
    using System.IO;

    public sealed class StreamResult : IOperationResult
    {
        private Stream _resultStream;

        internal StreamResult(Stream resultStream)
        {
            _resultStream = resultStream;
        }

        public bool IsFile { get { return false; } }

        public bool IsStream { get { return true; } }

        public bool IsString { get { return false; } }

        public object Data { get { return _resultStream; } }

        /// <summary>
        /// IsFile is always false here, so this always returns null.
        /// </summary>
        public string ToFile()
        {
            return (IsFile) ? Data as string : null;
        }

        public Stream ToStream()
        {
            return (Data as Stream);
        }
    }
}
