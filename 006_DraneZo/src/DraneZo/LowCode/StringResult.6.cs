/*
 * Operation result that holds text. The constructor fixes the flags so that only IsString is true.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class StringResult : IOperationResult
    {
        private readonly Object _data;
        readonly bool _isFile;
        readonly bool _isStream;
        readonly bool _isString;

        internal StringResult(String data)
        {
            _data = data;
            _isFile = false;
            _isStream = false;
            _isString = true;
        }

        public bool IsFile
        {
            get { return _isFile; }
        }

        public bool IsStream
        {
            get { return _isStream; }
        }

        public bool IsString
        {
            get { return _isString; }
        }

        public Object Data
        {
            get { return _data; }
        }

        public string Text
        {
            get { return _data as string; }
        }

        /// <summary>
        /// IsFile is always false here, so this returns null.
        /// </summary>
        public String ToFile()
        {
            if (!IsFile) { return null; }
            return Data as String;
        }

        /// <summary>
        /// Data always holds a string, so the as-cast yields null.
        /// </summary>
        public Stream ToStream()
        {
            return Data as Stream;
        }
        
        /// <summary>
        /// Because IsString is always true, printing the result gives its text rather than the type
        /// name.
        /// </summary>
        public override string ToString()
        {
            if (!IsString) { return base.ToString(); }
            return Text;
        }
    }
}
