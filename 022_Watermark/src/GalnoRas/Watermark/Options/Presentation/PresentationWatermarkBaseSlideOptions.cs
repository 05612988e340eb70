namespace GalnoRas.Watermark.Options.Presentation
{
    /// <summary>
    /// Represents base WatermarkOptions for PresentationWatermarkLayoutSlideOptions, PresentationWatermarkSlideOptions, PresentationWatermarkNoteSlideOptions and PresentationWatermarkMasterSlideOptions.
    /// </summary>
    public abstract class PresentationWatermarkBaseSlideOptions : PresentationWatermarkOptions
    {
        /// <summary>
        /// Gets or sets lock state.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets or sets protect slide with unreadable characters.
        /// </summary>
        public bool ProtectWithUnreadableCharacters { get; set; }

        /// <summary>
        /// Gets or sets name of shape.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets alternative text of shape
        /// </summary>
        public string AlternativeText { get; set; }

        /// <summary>
        /// Gets or sets watermark effects.
        /// </summary>
        public IPresentationWatermarkEffects Effects { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationWatermarkBaseSlideOptions"/> class.
        /// </summary>
        protected PresentationWatermarkBaseSlideOptions()
        {
            // Every field starts at its type's default: no alternative text or name, no effects,
            // unlocked and unprotected. Derived constructors run after this one, so their own
            // slide index of -1 is set last and never overwritten here.
            this.AlternativeText = null;
            this.Name = null;
            this.ProtectWithUnreadableCharacters = false;
            this.IsLocked = false;
            this.Effects = null;
        }
    }
}
