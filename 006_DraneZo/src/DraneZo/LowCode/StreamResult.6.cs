/*
 * Operation result that carries an output stream. The flags mark it as a stream only, so ToFile
 * always returns null and ToStream returns the stored stream.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class StreamResult : IOperationResult
    {
        private readonly Stream _data;

        /// <summary>
        /// Internal, so instances come from plugins such as Splitter rather than from callers.
        /// </summary>
        internal StreamResult(Stream data)
        {
            _data = data;
        }

        public bool IsFile
        {
            get { return false; }
        }

        public bool IsStream
        {
            get { return true; }
        }

        public bool IsString
        {
            get { return false; }
        }

        public Object Data
        {
            get { return _data; }
        }
        
        public String ToFile()
        {
            if (!IsFile) { return null; }
            return Data as String;
        }

        public Stream ToStream()
        {
            return Data as Stream;
        }
    }
}
