using System.Collections.Generic;
using System.IO;
using GalnoRas.Merger.Domain.Options;
using GalnoRas.Merger.Domain.Format;

namespace GalnoRas.Merger.Domain
{
    /// <summary>
    /// Class for join item
    /// </summary>
    public class JoinItem
    {        
        /// <summary>
        /// Initializes a JoinItem instance.
        /// </summary>
        /// <param name="document">The document as a stream.</param>
        public JoinItem(Stream document) : this(document, FileFormat.Undefined, null, null)
        {
            
        }

        /// <summary>
        /// Initializes a JoinItem instance.
        /// </summary>
        /// <param name="document">The document as a stream.</param>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        public JoinItem(Stream document, FileFormat fileFormat, string password) : this(document, fileFormat, password, null)
        {
            
        }
        /// <summary>
        /// Initializes a JoinItem instance.
        /// </summary>
        /// <param name="document">The document as a stream.</param>
        /// <param name="fileFormat">File format</param>
        /// <param name="password">Password</param>
        /// <param name="pageNumbers">Page numbers</param>
        public JoinItem(Stream document, FileFormat fileFormat, string password, List<int> pageNumbers)
        {
            // The stream is stored before detection for the same reason as ImageJoinItem:
            // DetectFormat works on a ref to the local copy, so Document keeps the caller's
            // stream.
            Document = document;
            // Format detection runs only for Undefined; an explicit format is not checked against
            // the content.
            if (fileFormat == FileFormat.Undefined)
            {
                fileFormat = FileFormatDetector.DetectFormat(ref document);
            }
            // FileFormat, Password and Pages all delegate to JoinOptions, so replacing JoinOptions
            // changes all three at once.
            JoinOptions = new JoinOptions(fileFormat, password, pageNumbers);
        }
        /// <summary>
        /// Document stream
        /// </summary>
        public Stream Document { get; set; }
        /// <summary>
        /// Join options
        /// </summary>
        public JoinOptions JoinOptions { get; set; }
        /// <summary>
        /// File format
        /// </summary>
        public FileFormat FileFormat => JoinOptions.FileFormat;
        /// <summary>
        /// Password
        /// </summary>
        public string Password => JoinOptions.Password;
        /// <summary>
        /// The list of page numbers for specified document page count
        /// </summary>
        /// <param name="documentPageCount">Document page count</param>
        /// <returns>Page numbers</returns>
        public List<int> PagesForDocument(int documentPageCount)
        {
            // An empty page list means every page. For example, with no pages selected and a count
            // of 3, this returns 1, 2, 3.
            return JoinOptions.PagesForDocument(documentPageCount);
        }
        /// <summary>
        /// Page numbers
        /// </summary>
        public List<int> Pages => JoinOptions.Pages;
    }
}
