/*
 * Exposes the CR2 aspect and crop values as int properties on the RawDictionaryBasePackage store,
 * each keyed by the name StringTable.GetTagName gives for a fixed integer. Setters box the int as
 * long and getters read long back and cast to int, the same contract the other Cr2 packages here
 * follow.
 */
namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Represents AspectInfoPackage proprietary properties.
    /// </summary>
    public sealed class Cr2AspectInfoPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Get property descriptors.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // AspectRatio is the single described property, typed Integer; the four crop values
            // are not in this list.
            return new PropertyDescriptor[] {
                new PropertyDescriptor(nameof(AspectRatio), PropertyValueType.Integer)
            };
        }
        /// <summary>
        /// Gets the AspectRatio
        /// </summary>
        public int AspectRatio
        {
            get { return (int) GetValue(StringTable.GetTagName(-510296114)).ToStruct<long>(0L); }
        }
        internal void SetAspectRatio(int value) { SetValue(StringTable.GetTagName(-510296114), (object) (long) value); }


        /// <summary>
        /// Gets the CroppedImageWidth
        /// </summary>
        public int CroppedImageWidth
        {
            get { return (int) GetValue(StringTable.GetTagName(-510296100)).ToStruct<long>(0L); }
        }
        internal void SetCroppedImageWidth(int value) { SetValue(StringTable.GetTagName(-510296100), (object) (long) value); }


        /// <summary>
        /// Gets the CroppedImageHeight
        /// </summary>
        public int CroppedImageHeight
        {
            get { return (int) GetValue(StringTable.GetTagName(-510296140)).ToStruct<long>(0L); }
        }
        internal void SetCroppedImageHeight(int value) { SetValue(StringTable.GetTagName(-510296140), (object) (long) value); }


        /// <summary>
        /// Gets the CroppedImageLeft
        /// </summary>
        public int CroppedImageLeft
        {
            // CroppedImageLeft and CroppedImageTop are plain stored ints; this class computes no
            // right or bottom edge, so a caller derives it, e.g. Left 100 plus CroppedImageWidth
            // 5000 gives a right edge at 5100.
            get { return (int) GetValue(StringTable.GetTagName(-510296173)).ToStruct<long>(0L); }
        }
        internal void SetCroppedImageLeft(int value) { SetValue(StringTable.GetTagName(-510296173), (object) (long) value); }


        /// <summary>
        /// Gets the CroppedImageTop
        /// </summary>
        public int CroppedImageTop
        {
            get { return (int) GetValue(StringTable.GetTagName(-510296220)).ToStruct<long>(0L); }
        }
        /// <summary>
        /// Last setter; it stores a long like the others so CroppedImageTop reads it back
        /// unchanged.
        /// </summary>
        internal void SetCroppedImageTop(int value) { SetValue(StringTable.GetTagName(-510296220), (object) (long) value); }
    }

}
