namespace Aspose.Finance.Ofx.InterTransfer
{
	/// <summary>
	/// AbstractInterResponse Class.
	/// </summary>
	public abstract class AbstractInterResponse
	{
		/// <summary>
		/// Default Construcor of AbstractInterResponse
		/// </summary>
		protected AbstractInterResponse()
		{
		}
	}
}
