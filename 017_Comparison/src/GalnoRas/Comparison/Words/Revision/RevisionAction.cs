namespace GalnoRas.Comparison.Words.Revision
{
    /// <summary>
    /// Revision Action
    /// </summary>
    public enum RevisionAction
    {
        /// <summary>
        /// None
        /// </summary>
        None,

        /// <summary>
        /// Accept
        /// </summary>
        Accept,

        /// <summary>
        /// Reject
        /// </summary>
        Reject
    }
}
