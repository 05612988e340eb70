/*
 * Holds DICOM image values as properties in the package store. DicomRootPackage fills them through
 * the internal setters, and the public getters read each one back with ToStruct or ToArray.
 * Integers are stored as int, the header and the three colour channels as byte arrays, and the
 * info lines as a string array. GetPackageProperties names the descriptors that make up the
 * package.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalnoRas.Metadata.Formats.Image
{
    /// <summary>
    /// Package of bytes dicom metadata.
    /// </summary>
    public sealed partial class DicomPackage : GalnoRas.Metadata.Common.CustomPackage
    {
        /// <summary>
        /// Return Header Offset
        /// </summary>
        public int HeaderOffset
        {
            // The offset is stored as the int it arrives as, with no conversion.
            get { return GetValue(HeaderOffsetProperty).ToStruct<int>(); }
        }

        internal void SetHeaderOffset(int value)
        {
            SetValue(HeaderOffsetProperty, value);
        }
        /// <summary>
        /// Gets Header Bytes
        /// </summary>
        public byte[] HeaderBytes
        {
            // Header bytes as set from the image info; ToArray turns the stored value back into a
            // byte array.
            get { return GetValue(HeaderBytesProperty).ToArray<byte>(); }
        }

        internal void SetHeaderBytes(byte[] value)
        {
            SetValue(HeaderBytesProperty, value);
        }

        /// <summary>
        /// Return Bits Allocated
        /// </summary>
        public int BitsAllocated
        {
            get { return GetValue(BitsAllocatedProperty).ToStruct<int>(); }
        }

        internal void SetBitsAllocated(int value)
        {
            SetValue(BitsAllocatedProperty, value);
        }
        /// <summary>
        /// Return Dicom Info
        /// </summary>
        public string[] DicomInfo
        {
            // Each entry is one string from the image info's DicomInfo sequence, which the root
            // package turns into an array before storing it.
            get { return GetValue(DicomInfoProperty).ToArray<string>(); }
        }
        internal void SetDicomInfo(string[] value)
        {
            SetValue(DicomInfoProperty, value);
        }

        /// <summary>
        /// Return Blues
        /// </summary>
        public byte[] Blues
        {
            // Blues, Greens and Reds are three separate byte arrays, one per channel, each set
            // directly from the image info.
            get { return GetValue(BluesProperty).ToArray<byte>(); }
        }

        internal void SetBlues(byte[] value)
        {
            SetValue(BluesProperty, value);
        }

        /// <summary>
        /// Return Greens
        /// </summary>
        public byte[] Greens
        {
            get { return GetValue(GreensProperty).ToArray<byte>(); }
        }

        internal void SetGreens(byte[] value)
        {
            SetValue(GreensProperty, value);
        }

        /// <summary>
        /// Return Reds
        /// </summary>
        public byte[] Reds
        {
            get { return GetValue(RedsProperty).ToArray<byte>(); }
        }

        internal void SetReds(byte[] value)
        {
            SetValue(RedsProperty, value);
        }

        /// <summary>
        /// Return Number Of Frames
        /// </summary>
        public int NumberOfFrames
        {
            // Frame count as copied from the image info.
            get { return GetValue(NumberOfFramesProperty).ToStruct<int>(); }
        }

        internal void SetNumberOfFrames(int value)
        {
            SetValue(NumberOfFramesProperty, value);
        }

        /// <summary>
        /// This order puts DicomInfo before BitsAllocated, unlike the declaration order;
        /// descriptors are returned in the order listed here.
        /// </summary>
        internal override IEnumerable<GalnoRas.Metadata.Common.PropertyDescriptor> GetPackageProperties()
        {
            return new GalnoRas.Metadata.Common.PropertyDescriptor[] 
            {
                HeaderOffsetProperty,
                HeaderBytesProperty,
                DicomInfoProperty,
                BitsAllocatedProperty,
                BluesProperty,
                GreensProperty,
                RedsProperty,
                NumberOfFramesProperty,
            };
        }
    }
}
