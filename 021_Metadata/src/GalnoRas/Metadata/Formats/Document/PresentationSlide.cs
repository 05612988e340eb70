using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Formats.Document
{
    /// <summary>
    /// Represents a presentation slide.
    /// </summary>
    public sealed class PresentationSlide : CustomPackage
    {
        /// <summary>
        /// Gets the slide name.
        /// </summary>
        public string Name => GetValue(StringTable.GetTagName(-510285352)).ToClass<string>();
        internal void SetName(string value) => SetValue(StringTable.GetTagName(-510285352), (object)value);

        /// <summary>
        /// Gets the slide number.
        /// </summary>
        public int Number => GetValue(StringTable.GetTagName(-510285400)).ToStruct<int>(0);
        /// <summary>
        /// A missing number reads back as 0.
        /// </summary>
        internal void SetNumber(int value) => SetValue(StringTable.GetTagName(-510285400), (object)value);

        /// <summary>
        /// Gets the slide ID.
        /// </summary>
        public uint SlideId => (uint)GetValue(StringTable.GetTagName(-510285378)).ToStruct<long>(0L);
        /// <summary>
        /// The ID is stored as a long, so every uint value, up to 4294967295, is kept without sign
        /// loss. SlideId casts it back.
        /// </summary>
        internal void SetSlideId(uint value) => SetValue(StringTable.GetTagName(-510285378), (object)(long)value);
    }
}
