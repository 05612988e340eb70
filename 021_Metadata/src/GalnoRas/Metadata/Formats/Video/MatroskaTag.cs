using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents MKV tag object.
    /// </summary>
    public class MatroskaTag : MatroskaBasePackage
    {
        /// <summary>
        /// Gets the Tag Target type. If <see cref="P:GalnoRas.Metadata.Formats.Video.MatroskaTag.TargetType" /> exists, then its value must be same as TargetTypeValue value.
        /// Example: TargetTypeValue == 70 then TargetType = "COLLECTION".
        /// </summary>
        public MatroskaTargetTypeValue TargetTypeValue => (MatroskaTargetTypeValue)(uint) GetValue(StringTable.GetTagName(-510356000)).ToStruct(50L);

        /// <summary>
        /// Gets the type of the target.
        /// </summary>
        public string TargetType => GetValue(StringTable.GetTagName(-510355974)).ToClass<string>();
        /// <summary>
        /// Gets a value indicating the <see cref="T:GalnoRas.Metadata.Formats.Video.MatroskaTrack" /> the metadata belongs to.
        /// </summary>
        public ulong TagTrackUid => (ulong)GetValue(StringTable.GetTagName(-510356023)).ToStruct(0L);

        /// <summary>
        /// Gets simple tags collection.
        /// </summary>
        public MatroskaSimpleTag SimpleTags
        {
            // This returns a single MatroskaSimpleTag, not an array. When absent, TargetTypeValue
            // reads as 50 and TagTrackUid as 0.
            get => GetValue(StringTable.GetTagName(-510354616)).ToClass<MatroskaSimpleTag>();
        }

        /// <summary>
        /// Replaces the stored object; SimpleTags reads it back under the same name.
        /// </summary>
        internal void SetSimpleTags(MatroskaSimpleTag value)
        {
            SetValue(StringTable.GetTagName(-510354616), (object)value);
        }
    }
}
