/*
 * Operation result that wraps a stream and always reports itself as a stream.
 */
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class StreamResult : IOperationResult
    {
        private Stream data;

        internal StreamResult(Stream data)
        {
            this.data = data;
        }

        public bool IsFile => false;

        public bool IsStream => true;

        public bool IsString => false;

        public object Data => data;

        /// <summary>
        /// IsFile is always false here, so this always returns null.
        /// </summary>
        public string ToFile()
        {
            if (IsFile)
            {
                return Data as string;
            }
            return null;
        }

        public Stream ToStream()
        {
            return Data as Stream;
        }
    }
}
