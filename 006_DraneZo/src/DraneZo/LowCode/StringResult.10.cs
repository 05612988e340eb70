using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides string as operation result
    /// </summary>
    public sealed class StringResult : IOperationResult
    {
        private object _data;
        private readonly bool _isFile;
        private readonly bool _isStream;
        private readonly bool _isString;

        /// <summary>
        /// The flags are fixed here and only IsString is true. ToFile and ToStream therefore always
        /// return null for this result.
        /// </summary>
        internal StringResult(string text)
        {
            _data = text;
            _isFile = false;
            _isStream = false;
            _isString = true;
        }

        /// <summary>
        /// Gets flag indicating - does result contains file
        /// </summary>
        public bool IsFile
        {
            get { return _isFile; }
        }

        /// <summary>
        /// Gets flag indicating - does result contains stream
        /// </summary>
        public bool IsStream
        {
            get { return _isStream; }
        }

        /// <summary>
        /// Gets flag indicating - does result contains string
        /// </summary>
        public bool IsString
        {
            get { return _isString; }
        }

        /// <summary>
        /// Gets result data
        /// </summary>
        public object Data
        {
            get { return _data; }
        }

        /// <summary>
        /// Gets result as string
        /// </summary>
        /// <returns>Result data if result is file, otherwise null</returns>
        public string ToFile()
        {
            if (IsFile == false)
                return null;

            return Data as string;
        }

        /// <summary>
        /// Gets result as stream
        /// </summary>
        /// <returns>Result data if result is stream, otherwise null</returns>
        public Stream ToStream()
        {
            return Data as Stream;
        }

        /// <summary>
        /// Returns text of the operation result if possible
        /// </summary>
        /// <returns>Operation text</returns>
        public override string ToString()
        {
            // Returns the text itself rather than the type name. A null text gives null.
            if (IsString == false)
                return base.ToString();

            return Text;
        }

        /// <summary>
        /// Gets text result of the operation
        /// </summary>
        public string Text
        {
            get
            {
                // _data only ever holds the constructor's string, so this cast never loses a
                // value.
                return _data as string;
            }
        }

    }
}
