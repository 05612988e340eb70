namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Represents AFMicroAdjPackage proprietary properties.
    /// </summary>
    public sealed class Cr2AFMicroAdjPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Get property descriptors.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            return new PropertyDescriptor[] {
                new PropertyDescriptor(nameof(AFMicroAdjMode), PropertyValueType.Integer)
            };
        }
        /// <summary>
        /// Gets the AFMicroAdjMode
        /// </summary>
        public int AFMicroAdjMode
        {
            get { return (int) GetValue(StringTable.GetTagName(-510296095)).ToStruct<long>(0L); }
        }
        internal void SetAFMicroAdjMode(int value) { SetValue(StringTable.GetTagName(-510296095), (object) (long) value); }


        /// <summary>
        /// Gets the AFMicroAdjValue
        /// </summary>
        public float AFMicroAdjValue
        {
            // Unlike the integer properties, this value is read as double with 0 passed as the
            // default, then narrowed to float. The narrowing can round: 0.1 held as a double reads
            // back as the nearest float.
            get { return (float) GetValue(StringTable.GetTagName(-510296076)).ToStruct<double>(0d); }
        }
        /// <summary>
        /// The float is widened to double before it is boxed.
        /// </summary>
        internal void SetAFMicroAdjValue(float value) { SetValue(StringTable.GetTagName(-510296076), (object) (double) value); }

    }
}
