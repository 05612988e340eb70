using System.Collections.Generic;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Video
{
    /// <summary>
    /// Represents a &quot;VideoTrack&quot; element from a Matroska container
    /// </summary>
    public partial class MatroskaVideoTrack : MatroskaTrack
    {
        /// <summary>
        /// This override replaces the MatroskaTrack descriptor list with one built for video
        /// tracks.
        /// </summary>
        internal override IEnumerable<PropertyDescriptor> ToPropertyDescriptors()
        {
            var enumerator = new MatroskaVideoTrackPropertyEnumerator(-2);
            // Owner is set before the enumerator is returned, so it is already attached to this
            // track on first use.
            enumerator.Owner = this;
            return enumerator;
        }

        /// <summary>
        /// Once the override above exists, the inherited MatroskaTrack descriptors can only be
        /// reached through this base call.
        /// </summary>
        private IEnumerable<PropertyDescriptor> GetBaseDescriptors() => base.ToPropertyDescriptors();

        /// <summary>
        /// Gets the flag that specify whether the video frames in this track are interlaced
        /// </summary>
        public MatroskaVideoFlagInterlaced FlagInterlaced => (MatroskaVideoFlagInterlaced)(byte)GetValue(StringTable.GetTagName(-510356712)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the field order of the collection of the relationship of  the pixels or units comprising a frame 
        /// </summary>
        /// <remarks>
        /// The field order of the collection of the relationship of  the pixels or units comprising a frame 
        /// </remarks>
        public MatroskaVideoFieldOrder FieldOrder => (MatroskaVideoFieldOrder)(byte)GetValue(StringTable.GetTagName(-510356749)).ToStruct<long>(2L);

        /// <summary>
        /// Gets the stereo mode
        /// </summary>
        /// <remarks>
        /// Stereo-3D video mode 
        /// </remarks>
        public MatroskaVideoStereoMode? StereoMode => (MatroskaVideoStereoMode?)GetValue(StringTable.GetTagName(-510356798)).ToStruct<long>();

        /// <summary>
        /// Gets the alpha mode
        /// </summary>
        /// <remarks>
        /// Indicate whether the BlockAdditions Element can contain Alpha data 
        /// </remarks>
        public ulong? AlphaMode => (ulong?)GetValue(StringTable.GetTagName(-510356783)).ToStruct<long>();

        /// <summary>
        /// Gets the width of the encoded video frames in pixels 
        /// </summary>
        public ulong PixelWidth => (ulong)GetValue(StringTable.GetTagName(-510356831)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the height of the encoded video frames in pixels 
        /// </summary>
        public ulong PixelHeight => (ulong)GetValue(StringTable.GetTagName(-510356816)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the number of video pixels to remove at the Bottom of the image (for HDTV content)
        /// </summary>
        public ulong PixelCropBottom => (ulong)GetValue(StringTable.GetTagName(-510356858)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the number of video pixels to remove at the Top of the image 
        /// </summary>
        public ulong PixelCropTop => (ulong)GetValue(StringTable.GetTagName(-510356840)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the number of video pixels to remove on the Left of the image 
        /// </summary>
        public ulong PixelCropLeft => (ulong)GetValue(StringTable.GetTagName(-510356883)).ToStruct<long>(0L);

        /// <summary>
        /// Gets the number of video pixels to remove on the Right of the image 
        /// </summary>
        public ulong PixelCropRight => (ulong)GetValue(StringTable.GetTagName(-510356927)).ToStruct<long>(0L);

        /// <summary>
        /// Gets width of the video frames to display 
        /// </summary>
        public ulong? DisplayWidth
        {
            get
            {
                // A stored display width always wins over a computed one.
                var test = (ulong?)GetValue(StringTable.GetTagName(-510356908)).ToStruct<long>();
                // With no stored width, Pixels units derive the width from the pixel values. Only
                // the left and right crops are subtracted: width 1920 with left crop 8 and right
                // crop 0 gives 1912. Any other unit gives null.
                return test ?? (DisplayUnit == MatroskaVideoDisplayUnit.Pixels ?
                    this.PixelWidth - this.PixelCropLeft - this.PixelCropRight :
                    (ulong?)null);
            }
        }

        /// <summary>
        /// Gets height of the video frames to display 
        /// </summary>
        public ulong? DisplayHeight
        {
            get
            {
                // A stored display height always wins over a computed one.
                var test = (ulong?)GetValue(StringTable.GetTagName(-510356951)).ToStruct<long>();
                // With no stored height, Pixels units derive the height the same way, subtracting
                // the top and bottom crops: height 1080 with top crop 8 and bottom crop 0 gives
                // 1072. Any other unit gives null.
                return test ?? (DisplayUnit == MatroskaVideoDisplayUnit.Pixels ?
                    this.PixelHeight - this.PixelCropTop - this.PixelCropBottom :
                    (ulong?)null);
            }
        }

        /// <summary>
        /// Gets how DisplayWidth / Height are interpreted
        /// </summary>
        public MatroskaVideoDisplayUnit DisplayUnit => (MatroskaVideoDisplayUnit)(byte)GetValue(StringTable.GetTagName(-510356931)).ToStruct<long>(0L);
    }
}
