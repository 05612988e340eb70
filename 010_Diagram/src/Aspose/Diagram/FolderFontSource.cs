using System;
using System.Collections;
using System.Collections.Generic;


namespace Aspose.Diagram
{
    /// <summary>
    /// Represents a folder font source.
    /// </summary>
    public class FolderFontSource : FontSourceBase
    {
        /// <summary>
        /// The folder path.
        /// </summary>
        private string folderPath;
        /// <summary>
        /// Whether subfolders are scanned.
        /// </summary>
        private bool scanSubFolders;

        /// <summary>
        /// Initializes a new instance of the <see cref="FolderFontSource"/> class.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="scanSubfolders">if set to <c>true</c> [scan subfolders].</param>
        public FolderFontSource( string folderPath, bool scanSubfolders )
        {
            // The path is stored as given and is only read when fonts are collected, so a missing
            // folder does not fail here.
            this.folderPath = folderPath;
            this.scanSubFolders = scanSubfolders;
        }

        /// <summary>
        /// Gets the full path to a folder where fonts are located. This can be an absolute path or a path that is
        /// relative to the current working directory.
        /// </summary>
        public string FolderPath
        {
            get { return folderPath; }
        }

        /// <summary>
        /// If true - when scanning for fonts looks inside subfolders. Otherwise the folder itself only is being scanned.
        /// </summary>
        public bool ScanSubFolders
        {
            get { return scanSubFolders; }
        }

        /// <summary>
        /// Gets font source type.
        /// </summary>
        public override FontSourceType Type
        {
            get { return FontSourceType.FontsFolder; }
        }

        /// <summary>
        /// Clones font source.
        /// </summary>
        internal override  FontSourceBase Clone()
        {
            // Builds a new instance from the stored path and flag, so a caller that receives the
            // clone cannot affect this source.
            return new FolderFontSource(folderPath, ScanSubFolders);
        }

        /// <summary>
        /// Implements obtaining font files list. 
        /// </summary>
        [ConditionalWrite(false)]
        internal override  ArrayList GetFontInfos()
        {
            ArrayList fontInfos = new ArrayList();

            // There can be duplicates. For instance if it was an actual file path we might have a folder as
            // well once path is split into a folder and a file name.
            IDictionary hashTable = DictionaryFactory.ftc();
            // Keying the dictionary by file name collapses duplicate paths, so each font file
            // yields one stream source even when it is reached twice.
            FontCatalog.CollectFontFiles(folderPath, scanSubFolders, hashTable);

            // Go through detected file names and convert them into file stream sources.
            foreach( object key in hashTable.Keys)
            {
                // The order of the returned sources follows the dictionary's key enumeration, not
                // the order the files were found on disk.
                fontInfos.Add(new  FileStreamSource(key.ToString() ));
            }

            return fontInfos;
        }
    }
}
