using System.IO;

namespace Aspose.Font.Sources
{
    /// <summary>
    /// StreamSource class for the files in file system.
    /// </summary>
    public class FileSystemStreamSource : StreamSource
    {
        private string fileName;

        /// <summary>
        /// Creates instance of streams source pointed to the specified file.
        /// </summary>
        /// <param name="fileName">File for the streams source.</param>
        public FileSystemStreamSource(string fileName)
        {
            // The path is only stored; the file is not checked until it is opened or measured.
            this.fileName = fileName;
        }

        /// <summary>
        /// Source file path.
        /// </summary>
        public string FileName
        {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        public override Stream GetFontStream()
        {
            // Opens a new read-only stream on each call; the caller must dispose it.
            return File.OpenRead(this.fileName);
        }

        internal override long getLength()
        {
            FileInfo info = new FileInfo(this.fileName);
            if (!info.Exists)
            {
                // A missing file reports -1 instead of throwing, unlike GetFontStream.
                return -1;
            }

            return info.Length;
        }

        public override object Clone()
        {
            // The clone keeps the path only, so setting FileName on one does not affect the other.
            return new FileSystemStreamSource(fileName);
        }
    }
}
