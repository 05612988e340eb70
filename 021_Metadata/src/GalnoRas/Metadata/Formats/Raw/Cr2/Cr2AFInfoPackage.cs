using GalnoRas.Metadata.Formats.Raw;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    /// <summary>
    /// Represents a package that describes the AF(auto-focus) information of a CR2 file.
    /// </summary>
    public sealed class Cr2AFInfoPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Gets the number of AF points.
        /// </summary>
        public ushort NumAFPoints => (ushort)GetValue(StringTable.GetTagName(-510297774)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the number of AF points.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetNumAFPoints(ushort value)
        {
            // The value is boxed as a long, not a ushort, so it has the same type that the
            // NumAFPoints getter reads with ToStruct<long>. Every ushort from 0 to 65535 fits in a
            // long, so the getter's cast back to ushort returns it unchanged; 65535 reads back as
            // 65535.
            SetValue(StringTable.GetTagName(-510297774), (object)(long)value);
        }

        /// <summary>
        /// Gets the valid AF points.
        /// </summary>
        public ushort ValidAFPoints => (ushort)GetValue(StringTable.GetTagName(-510297824)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the valid AF points.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetValidAFPoints(ushort value)
        {
            // Uses the same tag key as ValidAFPoints. If the key changes on only one side, the
            // getter stops seeing what this setter writes.
            SetValue(StringTable.GetTagName(-510297824), (object)(long)value);
        }

        /// <summary>
        /// Gets the canon image width.
        /// </summary>
        public ushort CanonImageWidth => (ushort)GetValue(StringTable.GetTagName(-510297804)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the canon image width.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetCanonImageWidth(ushort value)
        {
            // Stored as a long to match the long read in CanonImageWidth.
            SetValue(StringTable.GetTagName(-510297804), (object)(long)value);
        }

        /// <summary>
        /// Gets the canon image height.
        /// </summary>
        public ushort CanonImageHeight => (ushort)GetValue(StringTable.GetTagName(-510297842)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the canon image height.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetCanonImageHeight(ushort value)
        {
            // Stored as a long to match the long read in CanonImageHeight.
            SetValue(StringTable.GetTagName(-510297842), (object)(long)value);
        }

        /// <summary>
        /// Gets the AF image width.
        /// </summary>
        public ushort AFImageWidth => (ushort)GetValue(StringTable.GetTagName(-510297881)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the AF image width.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetAFImageWidth(ushort value)
        {
            // Stored as a long to match the long read in AFImageWidth.
            SetValue(StringTable.GetTagName(-510297881), (object)(long)value);
        }

        /// <summary>
        /// Gets the AF image height.
        /// </summary>
        public ushort AFImageHeight => (ushort)GetValue(StringTable.GetTagName(-510297868)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the AF image height.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetAFImageHeight(ushort value)
        {
            // Stored as a long to match the long read in AFImageHeight.
            SetValue(StringTable.GetTagName(-510297868), (object)(long)value);
        }

        /// <summary>
        /// Gets the AF area width.
        /// </summary>
        public ushort AFAreaWidth => (ushort)GetValue(StringTable.GetTagName(-510298079)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the AF area width.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetAFAreaWidth(ushort value)
        {
            // Stored as a long to match the long read in AFAreaWidth.
            SetValue(StringTable.GetTagName(-510298079), (object)(long)value);
        }

        /// <summary>
        /// Gets the AF area height.
        /// </summary>
        public ushort AFAreaHeight => (ushort)GetValue(StringTable.GetTagName(-510298057)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the AF area height.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetAFAreaHeight(ushort value)
        {
            // Stored as a long to match the long read in AFAreaHeight.
            SetValue(StringTable.GetTagName(-510298057), (object)(long)value);
        }

        /// <summary>
        /// Gets the AF area x-positions.
        /// </summary>
        public ushort AFAreaXPositions => (ushort)GetValue(StringTable.GetTagName(-510297935)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the AF area x-positions.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetAFAreaXPositions(ushort value)
        {
            // Only one ushort is stored under this key, so a call replaces any earlier position
            // rather than adding to it.
            SetValue(StringTable.GetTagName(-510297935), (object)(long)value);
        }

        /// <summary>
        /// Gets the AF area y-positions.
        /// </summary>
        public ushort AFAreaYPositions => (ushort)GetValue(StringTable.GetTagName(-510297974)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the AF area y-positions.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetAFAreaYPositions(ushort value)
        {
            // Only one ushort is stored under this key, so a call replaces any earlier position
            // rather than adding to it.
            SetValue(StringTable.GetTagName(-510297974), (object)(long)value);
        }

        /// <summary>
        /// Gets the AF points in focus.
        /// </summary>
        public ushort AFPointsInFocus => (ushort)GetValue(StringTable.GetTagName(-510298013)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the AF points in focus.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetAFPointsInFocus(ushort value)
        {
            // Stored as a long to match the long read in AFPointsInFocus.
            SetValue(StringTable.GetTagName(-510298013), (object)(long)value);
        }

        /// <summary>
        /// Gets the primary AF point AF info.
        /// </summary>
        public ushort PrimaryAFPointAFInfo => (ushort)GetValue(StringTable.GetTagName(-510298108)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the primary AF point AF info.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetPrimaryAFPointAFInfo(ushort value)
        {
            // Its tag key differs from the one used by SetPrimaryAFPoint, so the two values are
            // stored separately.
            SetValue(StringTable.GetTagName(-510298108), (object)(long)value);
        }

        /// <summary>
        /// Gets the primary AF point.
        /// </summary>
        public ushort PrimaryAFPoint => (ushort)GetValue(StringTable.GetTagName(-510298034)).ToStruct<long>(0L);

        /// <summary>
        /// Sets the primary AF point.
        /// </summary>
        /// <param name="value">The value to set.</param>
        internal void SetPrimaryAFPoint(ushort value)
        {
            // Stored as a long to match the long read in PrimaryAFPoint.
            SetValue(StringTable.GetTagName(-510298034), (object)(long)value);
        }
    }
}
