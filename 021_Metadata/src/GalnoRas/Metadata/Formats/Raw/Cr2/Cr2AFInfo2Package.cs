/*
 * Presents the CR2 AFInfo2 group of autofocus geometry and point values as ushort properties over
 * the RawDictionaryBasePackage store. Every getter looks up its entry by the name
 * StringTable.GetTagName returns for a fixed integer, reads it as long and casts it to ushort;
 * every internal setter widens a ushort to long and boxes it, so the stored form matches what the
 * getters expect. The properties are independent: no member reads one value to derive another.
 */
namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Represents AFInfo2Package proprietary properties.
    /// </summary>
    public sealed class Cr2AFInfo2Package : RawDictionaryBasePackage
    {
        /// <summary>
        /// Get property descriptors.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Only AFInfoSize is described, with PropertyValueType.Short, while its C# type is
            // ushort; a ushort spans 0 to 65535, which a long entry holds without loss.
            return new PropertyDescriptor[] {
                new PropertyDescriptor(nameof(AFInfoSize), PropertyValueType.Short)
            };
        }
        /// <summary>
        /// Gets the AFInfoSize
        /// </summary>
        public ushort AFInfoSize
        {
            // Narrowing long to ushort keeps the low 16 bits in an unchecked context: a stored
            // 70000 reads as 4464 and -1 as 65535; values from SetAFInfoSize stay in range since
            // they begin as ushort.
            get { return (ushort) GetValue(StringTable.GetTagName(-510297748)).ToStruct<long>(0L); }
        }
        /// <summary>
        /// The cast to long is written out so the boxed object is a long, matching the
        /// ToStruct&lt;long&gt; read; boxing the ushort directly would store a boxed ushort
        /// instead.
        /// </summary>
        internal void SetAFInfoSize(ushort value) { SetValue(StringTable.GetTagName(-510297748), (object) (long) value); }


        /// <summary>
        /// Gets the AFAreaMode
        /// </summary>
        public ushort AFAreaMode
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297789)).ToStruct<long>(0L); }
        }
        internal void SetAFAreaMode(ushort value) { SetValue(StringTable.GetTagName(-510297789), (object) (long) value); }


        /// <summary>
        /// Gets the NumAFPoints
        /// </summary>
        public ushort NumAFPoints
        {
            // Each getter calls GetTagName on every read, so no key is cached in this class.
            get { return (ushort) GetValue(StringTable.GetTagName(-510297774)).ToStruct<long>(0L); }
        }
        internal void SetNumAFPoints(ushort value) { SetValue(StringTable.GetTagName(-510297774), (object) (long) value); }


        /// <summary>
        /// Gets the ValidAFPoints
        /// </summary>
        public ushort ValidAFPoints
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297824)).ToStruct<long>(0L); }
        }
        internal void SetValidAFPoints(ushort value) { SetValue(StringTable.GetTagName(-510297824), (object) (long) value); }


        /// <summary>
        /// Gets the CanonImageWidth
        /// </summary>
        public ushort CanonImageWidth
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297804)).ToStruct<long>(0L); }
        }
        internal void SetCanonImageWidth(ushort value) { SetValue(StringTable.GetTagName(-510297804), (object) (long) value); }


        /// <summary>
        /// Gets the CanonImageHeight
        /// </summary>
        public ushort CanonImageHeight
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297842)).ToStruct<long>(0L); }
        }
        internal void SetCanonImageHeight(ushort value) { SetValue(StringTable.GetTagName(-510297842), (object) (long) value); }


        /// <summary>
        /// Gets the AFImageWidth
        /// </summary>
        public ushort AFImageWidth
        {
            // AFImageWidth and AFImageHeight are their own keys beside CanonImageWidth and
            // CanonImageHeight; this class does no scaling between them, and each value is
            // returned as stored after the ushort cast.
            get { return (ushort) GetValue(StringTable.GetTagName(-510297881)).ToStruct<long>(0L); }
        }
        internal void SetAFImageWidth(ushort value) { SetValue(StringTable.GetTagName(-510297881), (object) (long) value); }


        /// <summary>
        /// Gets the AFImageHeight
        /// </summary>
        public ushort AFImageHeight
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297868)).ToStruct<long>(0L); }
        }
        internal void SetAFImageHeight(ushort value) { SetValue(StringTable.GetTagName(-510297868), (object) (long) value); }


        /// <summary>
        /// Gets the AFAreaWidths
        /// </summary>
        public ushort AFAreaWidths
        {
            // AFAreaWidths and the other plural-named members below still expose a single ushort
            // read from one entry, not an array.
            get { return (ushort) GetValue(StringTable.GetTagName(-510297912)).ToStruct<long>(0L); }
        }
        internal void SetAFAreaWidths(ushort value) { SetValue(StringTable.GetTagName(-510297912), (object) (long) value); }


        /// <summary>
        /// Gets the AFAreaHeights
        /// </summary>
        public ushort AFAreaHeights
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297891)).ToStruct<long>(0L); }
        }
        internal void SetAFAreaHeights(ushort value) { SetValue(StringTable.GetTagName(-510297891), (object) (long) value); }


        /// <summary>
        /// Gets the AFAreaXPositions
        /// </summary>
        public ushort AFAreaXPositions
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297935)).ToStruct<long>(0L); }
        }
        internal void SetAFAreaXPositions(ushort value) { SetValue(StringTable.GetTagName(-510297935), (object) (long) value); }


        /// <summary>
        /// Gets the AFAreaYPositions
        /// </summary>
        public ushort AFAreaYPositions
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297974)).ToStruct<long>(0L); }
        }
        internal void SetAFAreaYPositions(ushort value) { SetValue(StringTable.GetTagName(-510297974), (object) (long) value); }


        /// <summary>
        /// Gets the AFPointsInFocus
        /// </summary>
        public ushort AFPointsInFocus
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510298013)).ToStruct<long>(0L); }
        }
        internal void SetAFPointsInFocus(ushort value) { SetValue(StringTable.GetTagName(-510298013), (object) (long) value); }


        /// <summary>
        /// Gets the AFPointsSelected
        /// </summary>
        public ushort AFPointsSelected
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510297995)).ToStruct<long>(0L); }
        }
        internal void SetAFPointsSelected(ushort value) { SetValue(StringTable.GetTagName(-510297995), (object) (long) value); }


        /// <summary>
        /// Gets the PrimaryAFPoint
        /// </summary>
        public ushort PrimaryAFPoint
        {
            get { return (ushort) GetValue(StringTable.GetTagName(-510298034)).ToStruct<long>(0L); }
        }
        /// <summary>
        /// Last setter of the package; it uses the same ushort-to-long boxing so GetValue on this
        /// key yields a long for the getter above.
        /// </summary>
        internal void SetPrimaryAFPoint(ushort value) { SetValue(StringTable.GetTagName(-510298034), (object) (long) value); }
    }
}
