/*
 * Holds one image directory's values. Its offset sits in a plain field that only the internal
 * accessors read and write. The thumbnail offset and length are entries stored through the base
 * class's SetValue and read back with GetValue, under names looked up in StringTable. The public
 * getters only read, so values have to be put in through the internal setters.
 */
using GalnoRas.Metadata.Common;
using GalnoRas.Metadata.Formats.Raw.Tag;
using System.Collections.Generic;

namespace GalnoRas.Metadata.Formats.Raw
{
    /// <summary>
    /// Represents the raw data of the IFD section.
    /// </summary>
    public sealed class RawIFD1Package : RawDictionaryBasePackage
    {   
        #region Service Fields

        /// <summary>
        /// Set only through SetFirstIfdOffset, apart from the tag entries, and 0 until then.
        /// </summary>
        private long ifdPointer;

        #endregion

        #region Service Properties
        internal long GetFirstIfdOffset()
        {
            return ifdPointer;
        }
        internal void SetFirstIfdOffset(long value)
        {
            ifdPointer = value;
        }

        #endregion

        #region Service Methods

        /// <summary>
        /// Returns a new Ifd1DescriptorList object on each call.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            return new Ifd1DescriptorList();
        }

        #endregion

        #region Metadata Properties
        /// <summary>
        /// Gets a thumbnail offset.
        /// </summary>
        public long ThumbnailOffset
        {
            get { return GetValue(StringTable.GetTagName(-510352719)).ToStruct<long>(0L); }
        }
        internal void SetThumbnailOffset(long value)
        {
            SetValue(StringTable.GetTagName(-510352719), (object)value);
        }
        /// <summary>
        /// Gets a thumbnail size.
        /// </summary>
        public long ThumbnailLenght
        {
            get { return GetValue(StringTable.GetTagName(-510352757)).ToStruct<long>(0L); }
        }
        internal void SetThumbnailLength(long value)
        {
            SetValue(StringTable.GetTagName(-510352757), (object)value);
        }
        #endregion
    }
}
