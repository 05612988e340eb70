/*
 * Exposes the four crop margins of a CR2 file as ushort properties over the key-value store
 * inherited from RawDictionaryBasePackage. Each getter and its internal setter resolve the same
 * tag key through StringTable.GetTagName, so a value written by a setter is read back by the
 * matching property.
 */
namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    /// <summary>
    /// Represents crop info of CR2 file.
    /// </summary>
    public sealed class Cr2CropInfoPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Gets crop left margin.
        /// </summary>
        public ushort CropLeftMargin
        {
            // The stored value is read as a long, with 0L passed to ToStruct, then narrowed to
            // ushort; in an unchecked context only the low 16 bits are kept, so 65536 would read
            // as 0.
            get { return (ushort)GetValue(StringTable.GetTagName(-510303313)).ToStruct<long>(0L); }
        }

        internal void SetCropLeftMargin(ushort value)
        {
            // The ushort is widened to long and boxed so that it matches the ToStruct<long> read
            // in the getter.
            SetValue(StringTable.GetTagName(-510303313), (object)(long)value);
        }

        /// <summary>
        /// Gets crop right margin.
        /// </summary>
        public ushort CropRightMargin
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510303358)).ToStruct<long>(0L); }
        }

        internal void SetCropRightMargin(ushort value)
        {
            SetValue(StringTable.GetTagName(-510303358), (object)(long)value);
        }

        /// <summary>
        /// Gets crop top margin.
        /// </summary>
        public ushort CropTopMargin
        {
            // The top and bottom margins use the same key-then-convert pattern; the getter and
            // setter must keep passing the same tag code.
            get { return (ushort)GetValue(StringTable.GetTagName(-510303340)).ToStruct<long>(0L); }
        }

        internal void SetCropTopMargin(ushort value)
        {
            SetValue(StringTable.GetTagName(-510303340), (object)(long)value);
        }

        /// <summary>
        /// Gets crop bottom margin.
        /// </summary>
        public ushort CropBottomMargin
        {
            get { return (ushort)GetValue(StringTable.GetTagName(-510303384)).ToStruct<long>(0L); }
        }

        internal void SetCropBottomMargin(ushort value)
        {
            SetValue(StringTable.GetTagName(-510303384), (object)(long)value);
        }
    }
}
