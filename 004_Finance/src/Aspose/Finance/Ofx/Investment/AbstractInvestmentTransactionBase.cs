/*
 * Empty common base for the buy, sell and general investment transaction wrappers; it holds no
 * state.
 */
namespace Aspose.Finance.Ofx.Investment
{
	public abstract class AbstractInvestmentTransactionBase
	{
	}
}
