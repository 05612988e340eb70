namespace Aspose.Finance.Ofx {

    /// <summary>
    /// Description of LoadOptions.
    /// </summary>
    public class LoadOptions : IOConfig {

        /// <summary>
        /// Initializes a new instance of the LoadOptions class.
        /// </summary>
        public LoadOptions() {
        }
    }
}
