/*
 * Declares three database-family formats (nsf, log, sql) as static instances. Only the
 * load-options factory is overridden, so conversion options come from the FileType default,
 * NoConvertOptions.
 */
using System;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.Options.Load;

namespace GalnoRas.Conversion.FileTypes
{
    /// <summary>
    ///  Supported Database File Type
    /// </summary>
    [Serializable]
    public sealed class DatabaseFileType : FileType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseFileType"/> class.
        /// </summary>
        public DatabaseFileType()
        {
        }

        private DatabaseFileType(string extension, string fileFormat) : base(extension, "Database", fileFormat)
        {
        }

        #region ====== Database ======

        public static readonly DatabaseFileType Nsf = new DatabaseFileType("nsf", "application/vnd.lotus-notes");
        public static readonly DatabaseFileType Log = new DatabaseFileType("log", "text/x-log");
        public static readonly DatabaseFileType Sql = new DatabaseFileType("sql", "application/x-sql");

        #endregion

        #region ====== internal ======

        /// <summary>
        /// Format is not assigned here, unlike most families. The returned options therefore carry
        /// no record of which of the three formats was loaded.
        /// </summary>
        internal override LoadOptions CreateLoadOptions()
        {
            return new DatabaseLoadOptions();
        }
        #endregion
    }
}
