using System;
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
    /// <summary>
    /// Represents Electronic Book (eBook) document formats.
    /// 
    /// </summary>
    public class EBookFormats : DocumentFormatBase
    {
        /// <summary>
        /// Private, so the three fields below are the only eBook formats; this constructor tags
        /// each one with the EBook family.
        /// </summary>
        private EBookFormats(int value, string name, string description, string mimeType)
            : base(value, name, description, mimeType, FormatFamilies.EBook)
        {
        }

        /// <summary>
        /// Represents Mobipocket eBook format
        /// 
        /// </summary>
        public static readonly EBookFormats Mobi = new EBookFormats(1, StringTable.Lookup(2080118379), StringTable.Lookup(2080118403), StringTable.Lookup(2080118436));

        /// <summary>
        /// Represents Electronic Publication (ePub) format
        /// 
        /// </summary>
        public static readonly EBookFormats Epub = new EBookFormats(2, StringTable.Lookup(2080118451), StringTable.Lookup(2080118487), StringTable.Lookup(2080118514));

        /// <summary>
        /// Represents Amazon Kindle eBook (AZW3) format
        /// 
        /// </summary>
        public static readonly EBookFormats Azw3 = new EBookFormats(3, StringTable.Lookup(2080118521), StringTable.Lookup(2080114970), StringTable.Lookup(2080115011));

        /// <summary>
        /// Gets a collection of all available eBook formats.
        /// 
        /// </summary>
        public static IEnumerable<EBookFormats> All
        {
            get
            {
                return FormatFamilyBase.GetAll<EBookFormats>();
            }
        }

        /// <summary>
        /// Gets the eBook format by extension name.
        /// 
        /// </summary>
        /// <param name="extension">Format extension.</param><exception cref="T:System.ArgumentNullException"><paramref name="extension" /> must not be <c>null</c>.</exception><exception cref="T:GalnoRas.Editor.UnableDetermineFormatException">eBook format was not found by specified <paramref name="extension" />.</exception>
        public static EBookFormats FromExtension(string extension)
        {
            return DocumentFormatBase.FromExtension<EBookFormats>(extension);
        }

        /// <summary>
        /// Accepts a bare extension or a file name; only the text after the last dot is looked up.
        /// </summary>
        public static explicit operator EBookFormats(string extension)
        {
            // Checked up front because Split on a null string would throw NullReferenceException
            // instead.
            if (extension == null)
                throw new ArgumentNullException(StringTable.Lookup(2080115022));

            // Split always yields at least one element, so Last never fails: "book.epub" gives
            // "epub", "epub" stays "epub", and "book." passes an empty string on.
            return DocumentFormatBase.FromExtension<EBookFormats>(extension.Split('.').Last());
        }
    }
}
