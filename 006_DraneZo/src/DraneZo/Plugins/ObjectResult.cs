/*
 * Wraps an arbitrary object as an operation result whose flags always report an object: IsObject
 * is true, and IsFile, IsStream and IsString are false. Because those flags are fixed, ToFile
 * returns null and ToString falls back to the default object string. ToStream and Text just cast
 * Data without checking the flags.
 */
using System.IO;

namespace DraneZo.Plugins
{
    public sealed class ObjectResult : IOperationResult
    {
        private readonly object _data;
        private readonly bool _isFile = false;
        private readonly bool _isStream = false;
        private readonly bool _isText = false;
        private readonly bool _isObject = true;

        internal ObjectResult(object data)
        {
            _data = data;
            _isFile = false;
            _isStream = false;
            _isText = false;
            _isObject = true;
        }

        public bool IsFile => _isFile;
        public bool IsStream => _isStream;
        public bool IsString => _isText;
        public bool IsObject => _isObject;
        public object Data => _data;

        public string ToFile()
        {
            if (!IsFile)
                return null;
            return _data as string;
        }
        public Stream ToStream()
        {
            return _data as Stream;
        }
        public override string ToString()
        {
            if (!IsString)
                return base.ToString();
            return Text;
        }

        public string Text => _data as string;
    }
}
