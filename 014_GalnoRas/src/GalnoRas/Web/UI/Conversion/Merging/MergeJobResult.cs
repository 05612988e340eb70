namespace Galnoras.Web.UI.Conversion.Merging
{
    /// <summary>
    /// Job results for merge process of files
    /// </summary>
    public class MergeJobResult
    {
        /// <summary>
        /// Gets or sets the job identifier.
        /// </summary>
        /// <value>
        /// The job identifier.
        /// </value>
        public string JobId { get; set; }

        /// <summary>
        /// Gets or sets the name of the merged file.
        /// </summary>
        /// <value>
        /// The name of the merged file.
        /// </value>
        public string MergedFileName { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public MergeState State { get; set; }

        /// <summary>
        /// Gets or sets the error message.
        /// </summary>
        /// <value>
        /// The error message.
        /// </value>
        public string ErrorMessage { get; set; }
    }
}
