/*
 * Reads and writes the parameters of an embedded file through a keyed node collection. It exposes
 * a size, creation and modification dates, and a checksum, each stored under a fixed key. Both
 * constructors share the same collection-backed state. A missing date key reads as
 * DateTime.MinValue, and a checksum that fails to read comes back as null.
 */
using System;
using DraneZo;
namespace DraneZo
{
    /// <summary>
    /// Provides information about embedded file
    /// </summary>
    public sealed class FileParams
    {
        internal INamedNodeCollection paramsDictionary;

        internal FileParams(INamedNodeCollection value)
        {
            paramsDictionary = value;
        }

        public FileParams(FileSpecification spec)
        {
            // Without a usable node from the specification there is nothing to wrap, so
            // construction stops here. A null spec fails on this call before the check is reached.
            if (spec.heyo() == null)
                throw new Exception("Incorrect file specification");
            paramsDictionary = new ExtGStateDictionary((INodeBase)spec.heyo());
        }
        /// <summary>
        /// Gets file size
        /// </summary>
        public int Size
        {
            get
            {
                return StreamCopier.ecdp(paramsDictionary, StringTable.bcuv(516014266), -1);
            }
        }
        /// <summary>
        /// Writes to the same key that Size reads, replacing any earlier entry with the node built
        /// from the value.
        /// </summary>
        internal void SetSize(int value)
        {
            IMeasurable2 v = FontLoader.aprh(value);
            paramsDictionary.Set(StringTable.bcuv(516014266), (IDocumentNode)v);
        }

        /// <summary>
        /// Gets and sets the date and time when the file was created.
        /// </summary>
        public DateTime CreationDate
        {
            get
            {
                // The key is checked first, so a missing creation date yields DateTime.MinValue
                // instead of failing on the cast.
                if (paramsDictionary.Contains(StringTable.bcuv(516305826)))
                    return FontLoader.apro((ITextNode)paramsDictionary.Get(StringTable.bcuv(516305826))).Value();
                return DateTime.MinValue;
            }
            set
            {
                // A new node is built from this collection and filled with the date, then stored
                // under the key, overwriting any existing entry.
                ITextNode d = new ContentStream2((INodeBase)paramsDictionary);
                FontLoader.apro(value, d);
                paramsDictionary.Set(StringTable.bcuv(516305826), (IDocumentNode)d);
            }
        }
        /// <summary>
        /// Gets and sets the date and time when the file was last modified.
        /// </summary>
        public DateTime ModDate
        {
            get
            {
                // Follows the same pattern as CreationDate but uses its own key, so the two dates
                // never overwrite each other.
                if (paramsDictionary.Contains(StringTable.bcuv(516305855)))
                    return FontLoader.apro((ITextNode)paramsDictionary.Get(StringTable.bcuv(516305855))).Value();
                return DateTime.MinValue;
            }
            set
            {
                ITextNode d = new ContentStream2((INodeBase)paramsDictionary);
                FontLoader.apro(value, d);
                paramsDictionary.Set(StringTable.bcuv(516305855), (IDocumentNode)d);
            }
        }
        /// <summary>
        /// Gets file check sum
        /// </summary>
        public string CheckSum
        {
            get
            {
                string val = null;
                // Any exception from reading or converting the entry is swallowed, and the getter
                // returns null instead of throwing.
                try
                {
                    string h = StreamCopier.ecdw(StreamCopier.ecdj(paramsDictionary, StringTable.bcuv(516502925)));
                    val = h;
                }
                catch (Exception)
                {
                    val = null;
                }
                return val;
            }
        }
    }
}
