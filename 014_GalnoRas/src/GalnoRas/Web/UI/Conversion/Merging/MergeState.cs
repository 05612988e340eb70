namespace Galnoras.Web.UI.Conversion.Merging
{
#region MergeState

    /// <summary>
    /// Enumeration of merge job states. 
    /// </summary>
	public enum MergeState
	{
        /// <summary>
        /// The job is not begun yet.
        /// </summary>
		NotBegan = 0,
        /// <summary>
        /// The job is in progress.
        /// </summary>
		InProgress = 10,
        /// <summary>
        /// The job is successfully completed.
        /// </summary>
		Completed = 30,
        /// <summary>
        /// The job is failed and cannot be continued.
        /// </summary>
		Failed = 40,
        /// <summary>
        /// The job is not supported and cannot begin.
        /// </summary>
		NotSupported = 50
    }

#endregion
}
