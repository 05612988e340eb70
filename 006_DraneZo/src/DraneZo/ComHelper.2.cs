using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;


namespace DraneZo
{
    /// <summary>
    /// This class is used in COM and AppleScript environment for PDF file opening.
    /// </summary>
    [ComVisible(true)]
    public class ComHelper
    {        
        /// <summary>
        /// Opens PDF document from stream.
        /// </summary>
        /// <param name="input">Stream to open from.</param>
        /// <returns>Document instance.</returns>
        public Document OpenStream(Stream input)
        {
            // Every overload only forwards to the matching Document constructor. Loading,
            // validation and any exception all come from Document, and this class keeps no state
            // between calls.
            return new Document(input);
        }

        /// <summary>
        /// Opens encrypted PDF document from stream.
        /// </summary>
        /// <param name="input">Stream to open from.</param>
        /// <param name="password">PDF passowrd.</param>
        /// <returns>Document instance.</returns>
        public Document OpenStream(Stream input, string password)
        {
            // The password is passed on unchanged, with no check made here.
            return new Document(input, password);
        }

        /// <summary>
        /// Opens PDF document from stream.
        /// </summary>
        /// <param name="input">Stream to open from.</param>
        /// <param name="isManagedStream">True if stream will not be closed after loading document.</param>
        /// <returns>Document instance.</returns>
        public Document OpenStream(Stream input, bool isManagedStream)
        {
            // When isManagedStream is true, the stream stays open after loading, so the caller
            // still owns it and must close it.
            return new Document(input, isManagedStream);
        }
        
        /// <summary>
        /// Opens encrypted PDF document from stream.
        /// </summary>
        /// <param name="input">Stream to open from.</param>
        /// <param name="password">PDF passowrd.</param>
        /// <param name="isManagedStream">True if stream will not be closed after loading document.</param>
        /// <returns>Document instance.</returns>
        public Document OpenStream(Stream input, string password, bool isManagedStream)
        {
            // Password and the stream flag are both passed through unchanged, as in the two
            // overloads above.
            return new Document(input, password, isManagedStream);
        }

        /// <summary>
        /// Opens encrypted PDF document from stream.
        /// </summary>
        /// <param name="input">Stream to open from.</param>
        /// <param name="options">Keeps various options used for opening PDF file such as Password, Document Info etc.</param>
        /// <returns>Document instance.</returns>
        public Document OpenStream(Stream input, LoadOptions options)
        {
            // LoadOptions carries the password and other open settings, so it stands in for the
            // separate password and flag overloads.
            return new Document(input, options);
        }

        /// <summary>
        /// Opens the PDF document from the physical file path.
        /// </summary>
        /// <param name="filename">PDF file path.</param>
        /// <returns>Document instance.</returns>
        /// <exception cref="ArgumentNullException">filename is null.</exception>
        /// <exception cref="ArgumentException">filename is empty.</exception>
        /// <exception cref="IOException">I/O operation error occurred.</exception>
        public Document OpenFile(string filename)
        {
            // The exceptions listed above come from the Document constructor. This method adds no
            // checks of its own.
            return new Document(filename);
        }

        /// <summary>
        /// Opens the encrypted PDF document from the physical file path.
        /// </summary>
        /// <param name="filename">PDF file path.</param>
        /// <param name="password">PDF file password.</param>
        /// <returns>Document instance.</returns>
        /// <exception cref="ArgumentNullException">filename is null.</exception>
        /// <exception cref="ArgumentException">filename is empty.</exception>
        /// <exception cref="IOException">I/O operation error occurred.</exception>
        public Document OpenFile(string filename, string password)
        {
            // The file path and password go to Document as given.
            return new Document(filename, password);
        }

        /// <summary>
        /// Opens the encrypted PDF document from the physical file path.
        /// </summary>
        /// <param name="filename">PDF file path.</param>
        /// <param name="password">PDF file password.</param>
        /// <param name="isManagedStream">True if stream will not be closed after loading document.</param>
        /// <returns>Document instance.</returns>
        /// <exception cref="ArgumentNullException">filename is null.</exception>
        /// <exception cref="ArgumentException">filename is empty.</exception>
        /// <exception cref="IOException">I/O operation error occurred.</exception>
        public Document OpenFile(string filename, string password, bool isManagedStream)
        {
            // The same flag as in the stream overloads is passed through unchanged.
            return new Document(filename, password, isManagedStream);
        }

        /// <summary>
        /// Opens the encrypted PDF document from the physical file path.
        /// </summary>
        /// <param name="filename">PDF file path.</param>
        /// <param name="options">Keeps various options used for opening PDF file such as Password, Document Info etc.</param>
        /// <returns>Document instance.</returns>
        /// <exception cref="ArgumentNullException">filename is null.</exception>
        /// <exception cref="ArgumentException">filename is empty.</exception>
        /// <exception cref="IOException">I/O operation error occurred.</exception>
        public Document OpenFile(string filename, LoadOptions options)
        {          
            // File-based counterpart of the LoadOptions stream overload.
            return new Document(filename, options);            
        }
    }
}
