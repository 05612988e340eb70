using System.IO;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents a result of operation that is contained as a <see cref="string"/> object.
    /// </summary>
    public sealed class StringResult : IOperationResult
    {
        /// <summary>
        /// The only constructor fixes the flags, so a string result is never a file or a stream.
        /// </summary>
        private object obj;
        private readonly bool isFile;
        private readonly bool isStream;
        private readonly bool isString;

        internal StringResult(string result)
        {
            this.obj = result;
            this.isFile = false;
            this.isStream = false;
            this.isString = true;
        }

        /// <summary>
        /// Gets a value indicating whether the result is a file.
        /// </summary>
        public bool IsFile => this.isFile;

        /// <summary>
        /// Gets a value indicating whether the result is a <see cref="Stream"/> object.
        /// </summary>
        public bool IsStream => this.isStream;

        /// <summary>
        /// Gets a value indicating whether the result is a <see cref="string"/>.
        /// </summary>
        public bool IsString => this.isString;

        /// <summary>
        /// Gets the data of the result.
        /// </summary>
        public object Data => this.obj;

        /// <summary>
        /// Converts the result to a path to a file that contains the result.
        /// </summary>
        /// <returns>Path to file. If the result is not a file, will return null.</returns>
        public string ToFile()
        {
            // Always null, because isFile is always false.
            if (this.IsFile)
            {
                return this.Data as string;
            }

            return null;
        }

        /// <summary>
        /// Converts the result to an <see cref="Stream"/> object.
        /// </summary>
        /// <returns><see cref="Stream"/> object. If the result is not a <see cref="Stream"/> object, will return null.</returns>
        public Stream ToStream()
        {
            // Always null, because obj only ever holds a string.
            return this.Data as Stream;
        }

        /// <summary>
        /// Returns <see cref="Text"/> if <see cref="IsString"/> is <value>true</value>
        /// and content type is <see cref="string"/> otherwise - default value.
        /// </summary>
        /// <returns>A <see cref="string"/> value.</returns>
        public override string ToString()
        {
            // IsString is always true, so the base branch is never taken for this type.
            if (!this.IsString)
            {
                return base.ToString();
            }

            // If the result was built from null, this returns null rather than an empty string.
            return this.Text;
        }

        /// <summary>
        /// Gets stored text.
        /// </summary>
        public string Text => this.obj as string;
    }
}
