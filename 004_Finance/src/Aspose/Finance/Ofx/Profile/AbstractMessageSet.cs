namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Complex element based on the AbstractMessageSet
    /// </summary>
    public abstract class AbstractMessageSet
    {
        /// <summary>
        /// Protected, so this class serves only as a common base for the message set wrappers.
        /// </summary>
        protected AbstractMessageSet()
        {
        }
    }
}
