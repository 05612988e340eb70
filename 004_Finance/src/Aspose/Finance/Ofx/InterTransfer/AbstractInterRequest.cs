namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// AbstractInterRequest Class.
	/// </summary>
	public abstract class AbstractInterRequest
	{
		/// <summary>
		/// Default Construcor of AbstractInterRequest
		/// </summary>
		protected AbstractInterRequest()
		{
		}
	}
}
