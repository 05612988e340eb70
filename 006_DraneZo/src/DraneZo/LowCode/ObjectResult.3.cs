/*
 * Wraps an arbitrary object as an operation result; the constructor marks it only as an object, so
 * IsFile, IsStream and IsString are always false.
 */
using System.IO;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Object format result.
    /// </summary>
    public sealed class ObjectResult : IOperationResult
    {
        private readonly object value;
        private readonly bool isFile;
        private readonly bool isStream;
        private readonly bool isString;
        private readonly bool isObject;

        internal ObjectResult(object value)
        {
            this.value = value;
            isFile = false;
            isStream = false;
            isString = false;
            isObject = true;
        }

        /// <inheritdoc />
        public bool IsFile => isFile;

        /// <inheritdoc />
        public bool IsStream => isStream;

        /// <inheritdoc />
        public bool IsString => isString;

        /// <inheritdoc />
        public bool IsObject => isObject;

        /// <inheritdoc />
        public object Data => value;

        /// <inheritdoc />
        public string ToFile()
        {
            // Since IsFile is always false here, this returns null.
            return IsFile ? Data as string : null;
        }

        /// <inheritdoc />
        public Stream ToStream()
        {
            // Returns the value only when it is a Stream, otherwise null; no flag is consulted.
            return Data as Stream;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // IsString is always false, so this gives the default object ToString; Text still
            // returns the value when it is a string.
            return IsString ? Text : base.ToString();
        }

        /// <inheritdoc />
        public string Text => value as string;
    }
}
