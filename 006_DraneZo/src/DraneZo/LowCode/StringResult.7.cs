using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Result of plugin operation. Contains the specified result in string. 
    /// </summary>
    public sealed class StringResult : IOperationResult
    {
        /// <summary>
        /// The only constructor fixes the flags: IsString is true, IsFile and IsStream are false.
        /// So ToFile always returns null, and ToStream always returns null because the data is a
        /// string, not a Stream.
        /// </summary>
        private object _data;
        private readonly bool _isFile;
        private readonly bool _isStream;
        private readonly bool _isString;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringResult"/> class.
        /// </summary>
        internal StringResult(string data)
        {
            _data = data;
            _isFile = false;
            _isStream = false;
            _isString = true;
        }

        /// <summary>
        /// Gets whether specified result is in file 
        /// </summary>
        public bool IsFile => _isFile;

        /// <summary>
        /// Gets whether the specified result is in stream
        /// </summary>
        public bool IsStream => _isStream;

        /// <summary>
        /// Gets whether the specified result is in string
        /// </summary>
        public bool IsString => _isString;

        /// <summary>
        /// Gets underlying data
        /// </summary>
        public object Data => _data;

        /// <summary>
        /// Gets underlying data path
        /// </summary>
        public string ToFile() => (IsFile ? Data as string : null);

        /// <summary>
        /// Gets underlying data stream
        /// </summary>
        public Stream ToStream() => (Data as Stream);

        /// <summary>
        /// Gets a string representation of the current object.
        /// </summary>
        public override string ToString()
        {
            // IsString is always true, so this returns the text itself, or null when the result
            // was built from null.
            return (IsString ? Text : base.ToString());
        }

        /// <summary>
        /// Textual representation of the StringResult type
        /// </summary>
        public string Text => _data as string;
    }
}
