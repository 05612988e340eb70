namespace GalnoRas.Editor.Options
{
    /// <summary>
    /// Class MobiEditOptions.
    /// </summary>
    public sealed class MobiEditOptions : IEditOptions
    {
        private bool enablePagination;
        private bool enableLanguageInformation;

        /// <summary>
        /// Initializes a new instance of the <see cref="MobiEditOptions"/> class.
        /// </summary>
        public MobiEditOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MobiEditOptions"/> class.
        /// </summary>
        /// <param name="enablePagination">if set to <c>true</c> [enable pagination].</param>
        public MobiEditOptions(bool enablePagination)
        {
            EnablePagination = enablePagination;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable pagination].
        /// </summary>
        /// <value><c>true</c> if [enable pagination]; otherwise, <c>false</c>.</value>
        public bool EnablePagination
        {
            get { return enablePagination; }
            set { enablePagination = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [enable language information].
        /// </summary>
        /// <value><c>true</c> if [enable language information]; otherwise, <c>false</c>.</value>
        public bool EnableLanguageInformation
        {
            get { return enableLanguageInformation; }
            set { enableLanguageInformation = value; }
        }

        /// <summary>
        /// Converts itself to common Word Processing load options.
        /// </summary>
        internal WordProcessingEditOptions ToWordProcessingOptions()
        {
            return new WordProcessingEditOptions(EnablePagination)
            {
                EnableLanguageInformation = EnableLanguageInformation
            };
        }
    }
}
