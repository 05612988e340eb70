/*
 * Exposes one group of CR2 autofocus configuration values as typed int properties over the
 * key/value store inherited from RawDictionaryBasePackage. Each property reaches its entry by
 * handing a fixed integer to StringTable.GetTagName and using the returned name as the key for
 * GetValue or SetValue. Values are kept as boxed long: the internal Set methods widen an int to
 * long before storing, and the getters read the entry back as long and narrow it to int, so both
 * sides must keep that representation.
 */
namespace GalnoRas.Metadata.Formats.Raw.Cr2
{
    using System.Collections.Generic;
    using GalnoRas.Metadata.Common;

    /// <summary>
    /// Represents AFConfigPackage proprietary properties.
    /// </summary>
    public sealed class Cr2AFConfigPackage : RawDictionaryBasePackage
    {
        /// <summary>
        /// Get property descriptors.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
        {
            // The descriptor array holds a single entry, AFConfigTool typed as Integer; the other
            // properties below have getters and setters but are not named in this list.
            return new PropertyDescriptor[] {
                new PropertyDescriptor(nameof(AFConfigTool), PropertyValueType.Integer)
            };
        }
        /// <summary>
        /// Gets the AFConfigTool
        /// </summary>
        public int AFConfigTool
        {
            // Reads the entry as long through ToStruct<long>, giving 0L as its default argument,
            // then narrows with an explicit (int) cast; in an unchecked context a stored
            // 4294967297 would come back as 1, though values written by SetAFConfigTool fit
            // because they started as int.
            get { return (int) GetValue(StringTable.GetTagName(-510297228)).ToStruct<long>(0L); }
        }
        /// <summary>
        /// Widening to long before boxing keeps the stored object a long, which is what the
        /// getter's ToStruct&lt;long&gt; reads; every int survives the round trip unchanged, e.g.
        /// -5 is stored as -5L and read back as -5.
        /// </summary>
        internal void SetAFConfigTool(int value) { SetValue(StringTable.GetTagName(-510297228), (object) (long) value); }

        /// <summary>
        /// This and each following property repeat the same pattern with its own key integer; two
        /// properties given the same integer would read and write one shared entry, and a new
        /// property needs an int getter reading long plus a setter boxing long, or reads and writes
        /// disagree.
        /// </summary>
        public int AFTrackingSensitivity
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297271)).ToStruct<long>(0L); }
        }
        internal void SetAFTrackingSensitivity(int value) { SetValue(StringTable.GetTagName(-510297271), (object) (long) value); }

        public int AFAccelDecelTracking
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297307)).ToStruct<long>(0L); }
        }
        internal void SetAFAccelDecelTracking(int value) { SetValue(StringTable.GetTagName(-510297307), (object) (long) value); }

        public int AFPointSwitching
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297342)).ToStruct<long>(0L); }
        }
        internal void SetAFPointSwitching(int value) { SetValue(StringTable.GetTagName(-510297342), (object) (long) value); }

        public int AIServoFirstImage
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297317)).ToStruct<long>(0L); }
        }
        internal void SetAIServoFirstImage(int value) { SetValue(StringTable.GetTagName(-510297317), (object) (long) value); }

        public int AIServoSecondImage
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297357)).ToStruct<long>(0L); }
        }
        internal void SetAIServoSecondImage(int value) { SetValue(StringTable.GetTagName(-510297357), (object) (long) value); }

        public int USMLensElectronicMF
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297398)).ToStruct<long>(0L); }
        }
        internal void SetUSMLensElectronicMF(int value) { SetValue(StringTable.GetTagName(-510297398), (object) (long) value); }

        public int AFAssistBeam
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297440)).ToStruct<long>(0L); }
        }
        internal void SetAFAssistBeam(int value) { SetValue(StringTable.GetTagName(-510297440), (object) (long) value); }

        public int OneShotAFRelease
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297419)).ToStruct<long>(0L); }
        }
        internal void SetOneShotAFRelease(int value) { SetValue(StringTable.GetTagName(-510297419), (object) (long) value); }

        public int AutoAFPointSelEOSiTRAF
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297458)).ToStruct<long>(0L); }
        }
        internal void SetAutoAFPointSelEOSiTRAF(int value) { SetValue(StringTable.GetTagName(-510297458), (object) (long) value); }

        public int LensDriveWhenAFImpossible
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297495)).ToStruct<long>(0L); }
        }
        internal void SetLensDriveWhenAFImpossible(int value) { SetValue(StringTable.GetTagName(-510297495), (object) (long) value); }

        public int SelectAFAreaSelectionMode
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297527)).ToStruct<long>(0L); }
        }
        internal void SetSelectAFAreaSelectionMode(int value) { SetValue(StringTable.GetTagName(-510297527), (object) (long) value); }

        public int AFAreaSelectionMethod
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297559)).ToStruct<long>(0L); }
        }
        internal void SetAFAreaSelectionMethod(int value) { SetValue(StringTable.GetTagName(-510297559), (object) (long) value); }

        public int OrientationLinkedAF
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297595)).ToStruct<long>(0L); }
        }
        internal void SetOrientationLinkedAF(int value) { SetValue(StringTable.GetTagName(-510297595), (object) (long) value); }

        public int ManualAFPointSelPattern
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297629)).ToStruct<long>(0L); }
        }
        internal void SetManualAFPointSelPattern(int value) { SetValue(StringTable.GetTagName(-510297629), (object) (long) value); }

        public int AFPointDisplayDuringFocus
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297603)).ToStruct<long>(0L); }
        }
        internal void SetAFPointDisplayDuringFocus(int value) { SetValue(StringTable.GetTagName(-510297603), (object) (long) value); }


        /// <summary>
        /// Setters here are internal, so outside this assembly these values are read-only and can
        /// only be changed by code inside it.
        /// </summary>
        public int VFDisplayIllumination
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297635)).ToStruct<long>(0L); }
        }
        internal void SetVFDisplayIllumination(int value) { SetValue(StringTable.GetTagName(-510297635), (object) (long) value); }

        public int AFStatusViewfinder
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297671)).ToStruct<long>(0L); }
        }
        internal void SetAFStatusViewfinder(int value) { SetValue(StringTable.GetTagName(-510297671), (object) (long) value); }

        public int InitialAFPointInServo
        {
            get { return (int) GetValue(StringTable.GetTagName(-510297712)).ToStruct<long>(0L); }
        }
        /// <summary>
        /// Last property of the package; as with the rest, an absent entry is handled by
        /// ToStruct&lt;long&gt; and its 0L argument, not by this class.
        /// </summary>
        internal void SetInitialAFPointInServo(int value) { SetValue(StringTable.GetTagName(-510297712), (object) (long) value); }

    }
}
