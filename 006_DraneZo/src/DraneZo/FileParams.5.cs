/*
 * Exposes the size, creation and modification times, and checksum of an embedded file, all read
 * from and written to one parameter dictionary. The dictionary is either handed in by internal
 * code or built from the object a file specification is associated with. Missing entries come back
 * as fallback values: -1 for size, DateTime.MinValue for dates, and null for the checksum.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace DraneZo
{
    /// <summary>
    /// Represents embedded file parameters.
    /// </summary>
    public sealed class FileParams 
    {
        /// <summary>
        /// Backing store for every property; each read and write goes through it by key name.
        /// </summary>
        internal IPdfDictionary _dictionary;
        internal FileParams(IPdfDictionary dictionary)
        {
            _dictionary = dictionary;
        }

        /// <summary>
        /// Initializes a new instance of the FileParams class.
        /// </summary>
        /// <param name="spec">File specification to read parameters from.</param>
        public FileParams(FileSpecification spec)
        {
            // Without an associated object there is no dictionary to read, so construction fails
            // early.
            if (spec.AssociateWith() == null)
            {
                throw new Exception(ResourceStrings.GetString("ID_Exc_File"));
            }

            _dictionary = new ActionDictionary((IChildCollection)spec.AssociateWith());
        }

        /// <summary>
        /// Gets size of file in bytes.
        /// </summary>
        public int Size
        {
            // -1 is the fallback passed in for when the Size entry cannot be read as an integer.
            get { return AnnotationFactory.GetIntValue(_dictionary, "Size", -1); }
        }

        /// <summary>
        /// Internal only; public callers see Size as read-only.
        /// </summary>
        internal void SetSize(int value)
        {
            INumericValue size = NativeConverter.ToNumber(value);
            _dictionary.Add("Size", (IDocumentNode3)size);
        }

        /// <summary>
        /// Gets or sets file creation time.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                if (_dictionary.ContainsKey("CreationDate"))
                {
                    return NativeConverter.ConvertDate((IOptionSet)_dictionary.Get("CreationDate")).ToDateTime();
                }

                // DateTime.MinValue signals that no creation time is stored.
                return DateTime.MinValue;
            }
            set
            {
                // The date object is created against this dictionary, filled from the DateTime,
                // then stored under the key; ModDate's setter follows the same steps.
                IOptionSet dt = new NativeDateWrapper((IChildCollection)_dictionary);
                NativeConverter.ConvertDate(value, dt);
                _dictionary.Add("CreationDate", (IDocumentNode3)dt);
            }
        }
/// <summary>
/// Gets or sets file modification time.
/// </summary>
/// <value>The mod date.</value>
        public DateTime ModDate
        {
            get
            {
                if (_dictionary.ContainsKey("ModDate"))
                {
                    return NativeConverter.ConvertDate((IOptionSet)_dictionary.Get("ModDate")).ToDateTime();
                }

                // DateTime.MinValue signals that no modification time is stored.
                return DateTime.MinValue;
            }
            set
            {
                IOptionSet dt = new NativeDateWrapper((IChildCollection)_dictionary);
                NativeConverter.ConvertDate(value, dt);
                _dictionary.Add("ModDate", (IDocumentNode3)dt);
            }
        }

        /// <summary>
        /// Gets file checksum.
        /// </summary>
        public string CheckSum
        {
            get
            {
                string hexString = null;
                try
                {
                    // Any exception while fetching the entry or converting it to hex is caught and
                    // the property returns null instead.
                    hexString = AnnotationFactory.ToHexString(AnnotationFactory.GetEntry(_dictionary, "CheckSum"));
                }
                catch (Exception)
                {
                    hexString = null;
                }

                return hexString;
            }
        }
    }
}
