namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// AbstractRecurringInterRequest Class.
	/// </summary>
	public abstract class AbstractRecurringInterRequest
	{
		/// <summary>
		/// Default Construcor of AbstractRecurringInterRequest
		/// </summary>
		protected AbstractRecurringInterRequest()
		{
		}
	}
}
