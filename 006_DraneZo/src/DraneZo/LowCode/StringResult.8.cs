using System.IO;


namespace DraneZo.LowCode
{
    /// <summary>
    /// Result of operation perfomed with string data sources. 
    /// </summary>
    public sealed class StringResult : IOperationResult
    {
        private readonly object _data;
        private readonly bool _isFile = false;
        private readonly bool _isStream = false;
        private readonly bool _isString = true;

        internal StringResult(string data)
        {
            _data = data;

            // These reassign the values already set by the field initializers, so the flags are
            // fixed: only IsString is true.
            _isFile = false;
            _isStream = false;
            _isString = true;
        }


        /// <summary>
        /// Result data. 
        /// </summary>
        public object Data => _data;


        /// <summary>
        /// Return operation result as path to resulting document file. 
        /// </summary>
        /// <returns>Path to resulting document file as `IsFile` is true, otherwise - null. </returns>
        public string? ToFile()
        {
            // IsFile is always false, so this always returns null.
            if (IsFile)
                return Data as string;

            return null;
        }


        /// <summary>
        /// Return operation result as stream. 
        /// </summary>
        /// <returns>Operation result as stream as `IsStream` is true, otherwise - null. </returns>
        public Stream? ToStream()
        {
            // Data always holds a string, so this always returns null.
            return Data as Stream;
        }


        ///<inheritdoc/>
        public override string ToString()
        {
            // IsString is always true, so this returns the string passed to the constructor.
            if (IsString) return Text;
            return base.ToString();
        }

        /// <summary>
        /// Textual representation of operation result. 
        /// </summary>
        public string Text => _data as string;

        /// <summary>
        ///  Determine whether result is file path
        /// </summary>
        public bool IsFile => _isFile;
        /// <summary>
        /// Determine whether result is stream
        /// </summary>
        public bool IsStream => _isStream;
        /// <summary>
        /// Determine whether result is string
        /// </summary>
        public bool IsString => _isString;
    }
}
