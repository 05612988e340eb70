using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents String Operation Result
    /// </summary>
    public sealed class StringResult : IOperationResult
    {
        private readonly object _data;

        /// <summary>
        /// Set once in the only constructor: never file, never stream, always string.
        /// </summary>
        private readonly bool _isFile;
        private readonly bool _isStream;
        private readonly bool _isString;

        internal StringResult(string data)
        {
            _data = data;

            _isFile = false;
            _isStream = false;
            _isString = true;
        }

        /// <summary>
        /// Gets value indicating that result is File
        /// </summary>
        public bool IsFile => _isFile;

        /// <summary>
        /// Gets value indicating that result is Stream
        /// </summary>
        public bool IsStream => _isStream;

        /// <summary>
        /// Gets value indicating that result is String
        /// </summary>
        public bool IsString => _isString;

        /// <summary>
        /// Gets result data
        /// </summary>
        public object Data => _data;

        /// <summary>
        /// Gets result data cast to result data type if <see cref="IsFile"/> is true, null otherwise
        /// </summary>
        public string ToFile()
        {
            // IsFile is always false, so this always returns null.
            if (IsFile)
                return Data as string;
            return null;
        }

        /// <summary>
        /// Gets result data cast to result data type
        /// </summary>
        public Stream ToStream()
        {
            // Data is always a string or null, so this always returns null.
            return Data as Stream;
        }

        /// <summary>
        /// Returns a <see cref="string"/> if <see cref="IsString"/> is true or default <see cref="object.ToString"/> otherwise
        /// </summary>
        public override string ToString()
        {
            // IsString is always true, so this returns Text, which is null when the result was
            // built from a null string.
            if (IsString)
                return Text;
            return base.ToString();
        }

        /// <summary>
        /// Returns a string if <see cref="IsString"/> is true
        /// </summary>
        public string Text => _data as string;
    }
}
