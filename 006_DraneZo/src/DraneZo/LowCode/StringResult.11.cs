/*
 * Holds an operation's string output as a result. The constructor fixes the flags to mark a
 * string, so Text and ToString return the string. ToFile returns null, and ToStream returns null
 * because a string is not a Stream.
 */
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// String that represents result of operation.
    /// </summary>
    public sealed class StringResult : IOperationResult
    {
        /// <summary>
        /// Typed object so Data can expose it through the interface; Text casts it back to string.
        /// </summary>
        private object data;
        private readonly bool isFile;
        private readonly bool isStream;
        private readonly bool isString;

        internal StringResult(string outPut)
        {
            data = outPut;
            isFile = false;
            isStream = false;
            isString = true;
        }

        /// <inheritdoc />
        public bool IsFile => isFile;

        /// <inheritdoc />
        public bool IsStream => isStream;

        /// <inheritdoc />
        public bool IsString => isString;

        /// <inheritdoc />
        public object Data => data;

        /// <inheritdoc />
        public string ToFile()
        {
            if (IsFile)
            {
                return Data as string;
            }

            return null;
        }

        /// <inheritdoc />
        public Stream ToStream()
        {
            return Data as Stream;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // IsString is true for every instance, so this returns the stored text, and a null
            // text gives null rather than the type name.
            if (IsString)
            {
                return Text;
            }

            return base.ToString();
        }

        /// <summary>
        /// Gets result of operation as string.
        /// </summary>
        public string Text => data as string;
    }
}
