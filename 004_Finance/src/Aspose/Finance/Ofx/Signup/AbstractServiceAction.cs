/*
 * Empty common base that lets an account request or response hold an add, change or delete action
 * in one field.
 */
namespace Aspose.Finance.Ofx.Signup
{
    public abstract class AbstractServiceAction
    {
        protected AbstractServiceAction()
        {
        }
    }
}
