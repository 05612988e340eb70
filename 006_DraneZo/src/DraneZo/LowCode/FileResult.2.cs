using System;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Result of a save to a file. Data holds the path string given at creation.
    /// </summary>
    public sealed class FileResult : IOperationResult
    {
        string _directMemoryFileName;
        internal FileResult(string rawOpResult)
        {
            _directMemoryFileName = rawOpResult;
        }

        /// <summary>
        /// Returns the logical value of Pdf.File property
        /// </summary>
        public bool IsFile => true;

        /// <summary>
        /// Returns the logical value of Pdf.Stream property
        /// </summary>
        public bool IsStream => false;

        /// <summary>
        /// Returns the logical value of Pdf.String property
        /// </summary>
        public bool IsString => false;

        /// <summary>
        /// Returns the raw operation result in the standard form.
        /// </summary>
        public object Data => _directMemoryFileName;

        /// <summary>
        /// IsFile is always true, so this returns the path.
        /// </summary>
        public string ToFile()
        {
            if (IsFile == false)
            {
                return null;
            }

            return Data as string;
        }

        /// <summary>
        /// Data is always a string, so this always returns null.
        /// </summary>
        public Stream ToStream()
        {
            return Data as Stream;
        }
    }
}
