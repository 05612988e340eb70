/*
 * Empty abstract base class, holding no state, with only a protected parameterless constructor.
 */
namespace Aspose.Finance.Ofx.BillPay
{
    public abstract class AbstractRecurringPaymentRequest
    {
        #region public Constructors
        protected AbstractRecurringPaymentRequest()
        {
        }
        #endregion
    }
}
