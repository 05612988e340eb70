/*
 * Empty abstract base class with only a protected constructor and no state.
 */
namespace Aspose.Finance.Ofx.BillPay
{
    public abstract class AbstractPaymentRequest
    {
        #region public Constructors
        protected AbstractPaymentRequest()
        {
        }
        #endregion
    }
}
