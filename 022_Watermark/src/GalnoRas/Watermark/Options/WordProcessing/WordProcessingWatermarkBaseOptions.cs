namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Represents the base options for WordProcessing watermarking.
    /// </summary>
    public abstract class WordProcessingWatermarkBaseOptions : WordProcessingWatermarkOptions
    {
        /// <summary>
        /// Gets or sets a value indicating whether this 
        /// <see cref="WordProcessingWatermarkShapeOptions"/> is locked for modifications.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets or sets the lock type of the shape.
        /// </summary>
        public WordProcessingLockType LockType { get; set; }

        /// <summary>
        /// Gets or sets the password to protect the shape.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the name of the WordArt.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets and sets the the alternative text.
        /// </summary>
        public string AlternativeText { get; set; }

        /// <summary>
        /// Gets or sets custom watermark effects.
        /// </summary>
        public IWordProcessingWatermarkEffects Effects { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WordProcessingWatermarkBaseOptions"/> class.
        /// </summary>
        protected WordProcessingWatermarkBaseOptions()
        {
            // Starts with no password, NoLock, unlocked, and no name, alternative text or effects.
            // IsLocked and LockType are separate settings, so each must be set on its own. Derived
            // constructors run after this one and then set their own section index.
            this.Password = null;
            this.LockType = WordProcessingLockType.NoLock;
            this.IsLocked = false;
            this.Name = null;
            this.AlternativeText = null;
            this.Effects = null;
        }
    }
}
