/*
 * Wraps an arbitrary object as an operation result. Its kind flags are fixed: IsObject is true and
 * the file, stream and string flags are false.
 */
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Object operation result.
    /// </summary>
    public sealed class ObjectResult : IOperationResult
    {
        private readonly object _data;
        private readonly bool _isFile = false;
        private readonly bool _isStream = false;
        private readonly bool _isString = false;
        private readonly bool _isObject = true;

        /// <summary>
        /// The flags are readonly and set to the same values as their initializers, so no instance
        /// reports another kind.
        /// </summary>
        internal ObjectResult(object obj)
        {
            _data = obj;
            _isFile = false;
            _isStream = false;
            _isString = false;
            _isObject = true;
        }

        /// <inheritdoc />
        public bool IsFile => _isFile;

        /// <inheritdoc />
        public bool IsStream => _isStream;

        /// <inheritdoc />
        public bool IsString => _isString;

        /// <inheritdoc />
        public bool IsObject => _isObject;

        /// <inheritdoc />
        public object Data => _data;

        /// <inheritdoc />
        public string? ToFile()
        {
            if (IsFile)
                return Data as string;

            return null;
        }

        /// <inheritdoc />
        public Stream? ToStream()
        {
            // Unlike ToFile, this ignores the flags and returns the data whenever it is a Stream,
            // otherwise null.
            return Data as Stream;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            if (IsString)
                return Text;

            return base.ToString();
        }

        /// <inheritdoc />
        public string? Text => _data as string;
    }
}
