namespace GalnoRas.Comparison.Options
{
    /// <summary>
    /// Values are fixed. None is 0, so an unset field means no password is saved.
    /// </summary>
    public enum PasswordSaveOption : int
    {
        /// <summary>
        /// Do not save the password to the result file
        /// </summary>
        None = 0,

        /// <summary>
        /// Use the source document password
        /// </summary>
        Source = 1,

        /// <summary>
        /// Use the target document password
        /// </summary>
        Target = 2,

        /// <summary>
        /// Use custom user password
        /// </summary>
        User = 3
    }
}
