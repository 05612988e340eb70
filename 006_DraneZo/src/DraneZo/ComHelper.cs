using System.IO;
using DraneZo;

namespace DraneZo
{
    /// <summary>
    /// Helper class for COM interop scenarios.
    /// </summary>
    public class ComHelper
    {
        /// <summary>
        /// Opens a PDF document from a stream.
        /// </summary>
        /// <param name="input">Stream containing PDF data</param>
        /// <returns>Document object</returns>
        public Document OpenStream(Stream input)
        {
            // Each overload only passes its arguments to the matching Document constructor, so
            // opening behaviour and exceptions come from Document. Every call returns a new
            // Document and nothing is kept here.
            return new Document(input);
        }

        /// <summary>
        /// Opens a PDF document from a stream with password.
        /// </summary>
        /// <param name="input">Stream containing PDF data</param>
        /// <param name="password">Password for encrypted PDF</param>
        /// <returns>Document object</returns>
        public Document OpenStream(Stream input, string password)
        {
            // A null literal as the second argument is ambiguous in C# between this overload and
            // the LoadOptions one, so cast it to pick the one you mean.
            return new Document(input, password);
        }

        /// <summary>
        /// Opens a PDF document from a stream with managed stream option.
        /// </summary>
        /// <param name="input">Stream containing PDF data</param>
        /// <param name="isManagedStream">True to use managed stream</param>
        /// <returns>Document object</returns>
        public Document OpenStream(Stream input, bool isManagedStream)
        {
            // Differs from the one-argument overload only by the flag, which is passed through
            // unchanged.
            return new Document(input, isManagedStream);
        }

        /// <summary>
        /// Opens a PDF document from a stream with password and managed stream option.
        /// </summary>
        /// <param name="input">Stream containing PDF data</param>
        /// <param name="password">Password for encrypted PDF</param>
        /// <param name="isManagedStream">True to use managed stream</param>
        /// <returns>Document object</returns>
        public Document OpenStream(Stream input, string password, bool isManagedStream)
        {
            return new Document(input, password, isManagedStream);
        }

        /// <summary>
        /// Opens a PDF document from a stream with load options.
        /// </summary>
        /// <param name="input">Stream containing PDF data</param>
        /// <param name="options">Load options</param>
        /// <returns>Document object</returns>
        public Document OpenStream(Stream input, LoadOptions options)
        {
            return new Document(input, options);
        }

        /// <summary>
        /// Opens a PDF document from a file path.
        /// </summary>
        /// <param name="filename">Path to PDF file</param>
        /// <returns>Document object</returns>
        public Document OpenFile(string filename)
        {
            // Same pattern as the stream overloads, but Document reads from the path given. The
            // path is not checked here.
            return new Document(filename);
        }

        /// <summary>
        /// Opens a PDF document from a file path with password.
        /// </summary>
        /// <param name="filename">Path to PDF file</param>
        /// <param name="password">Password for encrypted PDF</param>
        /// <returns>Document object</returns>
        public Document OpenFile(string filename, string password)
        {
            return new Document(filename, password);
        }

        /// <summary>
        /// Opens a PDF document from a file path with password and managed stream option.
        /// </summary>
        /// <param name="filename">Path to PDF file</param>
        /// <param name="password">Password for encrypted PDF</param>
        /// <param name="isManagedStream">True to use managed stream</param>
        /// <returns>Document object</returns>
        public Document OpenFile(string filename, string password, bool isManagedStream)
        {
            return new Document(filename, password, isManagedStream);
        }

        /// <summary>
        /// Opens a PDF document from a file path with load options.
        /// </summary>
        /// <param name="filename">Path to PDF file</param>
        /// <param name="options">Load options</param>
        /// <returns>Document object</returns>
        public Document OpenFile(string filename, LoadOptions options)
        {
            return new Document(filename, options);
        }
    }
}
