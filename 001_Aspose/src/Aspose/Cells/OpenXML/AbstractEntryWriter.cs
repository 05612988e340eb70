/*
 * Base for every writer of one zip entry. Each writer holds its entry path and a sort priority,
 * and a subclass writes the entry's content into a ZipOutputStream. CompareTo orders writers by
 * WritePriority, with lower values first.
 */
namespace  Aspose.Cells.OpenXML {
    #region Using Directives

    using Aspose.Cells.Internal.Porting;
    using Aspose.Cells.Zip;

    #endregion Using Directives

    internal abstract class AbstractEntryWriter : System.IComparable {
        /* The package name in zip composed of writes. */
        internal string EntryName;
        

        /// <summary>
        /// The default priority is 50. The overrides shown return 91 and 99, so those writers sort
        /// after the default ones.
        /// </summary>
        internal virtual int WritePriority {
            get {
                return 50;
            }
        }

        /// <summary>
        /// Example: an EntryName of "xl/calcChain.xml" gives "/xl/calcChain.xml".
        /// </summary>
        internal string ContentPartName {
            get {
                return "/" + EntryName;
            }
        }
        internal string FileName {
            get {
                return PalPathUtil.GetFileName(EntryName);
            }
        }

        [JavaThrows(true)]
        internal abstract void Write(ZipOutputStream s);

        #region IComparable Members

        /// <summary>
        /// Returns the difference of the two priorities. For example, 50 against 99 gives -49, so
        /// the default writer sorts first. An argument that is not an AbstractEntryWriter fails on
        /// the cast.
        /// </summary>
        public int CompareTo(object another) {
            return WritePriority - ((AbstractEntryWriter)another).WritePriority;
        }

        #endregion IComparable Members
    }
}
