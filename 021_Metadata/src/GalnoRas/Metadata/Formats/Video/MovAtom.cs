using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Atom inside MOV container
    /// </summary>
    public sealed class MovAtom : CustomPackage, Record
    {
        /// <summary>
        /// Builds an atom with no nested atoms. The nested-atom entry is set to null rather than
        /// left unset.
        /// </summary>
        internal MovAtom(long offset, long size, string type, bool hasExtendedSize) : base(MetadataType.Mov)
        {
            SetValue(StringTable.GetTagName(-510354984), offset);
            // Size is stored as a long. LongSize returns it whole, while Size narrows it to int:
            // 3000000000 reads back from Size as -1294967296 in an unchecked context.
            SetValue(StringTable.GetTagName(-510355029), size);
            SetValue(StringTable.GetTagName(-510275987), type);
            SetValue(StringTable.GetTagName(-510355024), hasExtendedSize);
            // The header size is computed from this instance, so it follows the four values above.
            // GetAtomIndex later reads this same entry.
            SetValue(StringTable.GetTagName(-510296042), RecordStoreBase<MovAtom>.GetHeaderSize(this));
            // The cast selects the PropertyValue overload for the null literal.
            base.SetValue(StringTable.GetTagName(-510355062), (PropertyValue)null);
        }

        internal MovAtom(long offset, long size, string type, bool hasExtendedSize, MovAtom[] atoms) : base(MetadataType.Mov)
        {
            SetValue(StringTable.GetTagName(-510354984), offset);
            SetValue(StringTable.GetTagName(-510355029), size);
            SetValue(StringTable.GetTagName(-510275987), type);
            SetValue(StringTable.GetTagName(-510355024), hasExtendedSize);
            SetValue(StringTable.GetTagName(-510296042), RecordStoreBase<MovAtom>.GetHeaderSize(this));
            SetValue(StringTable.GetTagName(-510355062), atoms);
        }

        /// <summary>
        /// Gets the offset
        /// </summary>
        public long Offset => GetValue(StringTable.GetTagName(-510354984)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the size
        /// </summary>
        public int Size => (int)GetValue(StringTable.GetTagName(-510355029)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the long size
        /// </summary>
        public long LongSize => GetValue(StringTable.GetTagName(-510355029)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the type
        /// </summary>
        public string Type => GetValue(StringTable.GetTagName(-510275987)).ToClass<string>();

        /// <summary>
        /// Gets the data offset
        /// </summary>
        public long DataOffset => RecordStoreBase<MovAtom>.GetDataOffset(this);

        /// <summary>
        /// Gets the data size
        /// </summary>
        public int DataSize => (int)RecordStoreBase<MovAtom>.GetDataLength(this);

        /// <summary>
        /// Gets a value indicating whether this instance has extended size
        /// </summary>
        public bool HasExtendedSize => GetValue(StringTable.GetTagName(-510355024)).ToStruct(false);

        /// <summary>
        /// Gets the nested atoms
        /// </summary>
        public MovAtom[] Atoms => GetValue(StringTable.GetTagName(-510355062)).ToArray<MovAtom>();

        /// <summary>
        /// Returns the value the constructors stored from GetHeaderSize under the same tag, or 0
        /// when it is absent.
        /// </summary>
        internal int GetAtomIndex() => GetValue(StringTable.GetTagName(-510296042)).ToStruct<int>(0);
    }
}
