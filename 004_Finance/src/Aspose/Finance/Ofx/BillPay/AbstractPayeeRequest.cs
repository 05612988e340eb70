/*
 * Empty abstract base for the payee request types, holding no state.
 */
namespace Aspose.Finance.Ofx.BillPay
{
    public abstract class AbstractPayeeRequest
    {
        #region public Constructors
        protected AbstractPayeeRequest()
        {
        }
        #endregion
    }
}
