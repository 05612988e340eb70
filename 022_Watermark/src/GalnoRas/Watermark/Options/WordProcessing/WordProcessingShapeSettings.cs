using GalnoRas.Watermark.Contents;

namespace GalnoRas.Watermark.Options.WordProcessing
{
    /// <summary>
    /// Represents word processing shape settings
    /// </summary>
    public sealed class WordProcessingShapeSettings : OfficeShapeSettings
    {
        /// <summary>
        /// Gets and sets flag indicating whether shape should be protected form moving, changing shape size and changing shape text.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets and sets lock type determines which of document operations about shape should be protected.
        /// </summary>
        public WordProcessingLockType LockType { get; set; }

        /// <summary>
        /// Gets and sets password for locking shape. If the protection applied to the shape you should enter the password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Null means no page list, which per the property doc puts the watermark on all pages.
        /// </summary>
        private int[] pageNumbers = null;
        /// <summary>
        /// Gets and sets page numbers that should present watermark. If pageNumbers not existing then watermark will be added to all pages.
        /// </summary>
        public int[] PageNumbers
        {
            get
            {
                if (this.pageNumbers == null)
                    return null;

                // Returns a copy, so changing the returned array never alters the stored pages.
                int[] array = new int[this.pageNumbers.Length];
                for (int i = 0; i < this.pageNumbers.Length; ++i)
                    array[i] = this.pageNumbers[i];
                return array;
            }
            set
            {
                // Null clears the list and skips the checks.
                if (value == null)
                {
                    this.pageNumbers = null;
                    return;
                }

                // Copies before checking, so later changes to the caller's array cannot get around
                // the check.
                int[] pagenumbers = new int[value.Length];
                for (int i = 0; i < value.Length; ++i)
                    pagenumbers[i] = value[i];

                // Each number is checked against a minimum of 1, so page numbers here are
                // one-based, e.g. {1, 3}. An empty array passes and is stored empty, not as null.
                for (int i = 0; i < pagenumbers.Length; i++)
                    ArgumentChecker.CheckNotLessThan(StringLookup.GetString(1145185517), pagenumbers[i], 1d);

                this.pageNumbers = pagenumbers;
            }
        }
    }
}
