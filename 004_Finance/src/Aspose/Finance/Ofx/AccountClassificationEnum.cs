namespace Aspose.Finance.Ofx
{
    /// <summary>
    /// Classification of an account.
    /// </summary>
    public enum AccountClassificationEnum
    {
        /// <summary>
        /// A personal account.
        /// </summary>
        PERSONAL = 0,

        /// <summary>
        /// A business account.
        /// </summary>
        BUSINESS = 1,

        /// <summary>
        /// A corporate account.
        /// </summary>
        CORPORATE = 2,

        /// <summary>
        /// Any other account.
        /// </summary>
        OTHER = 3
    }
}
