/*
 * Converts a percentage into a value scaled from the context: 50 percent of a context value of 200
 * passes 100 to mgb.dady.
 */
using System.Media;
using System.Linq.Expressions;
using System.Web;
using System.Windows.Forms;
sealed class PercentageConverter : tcc
{
protected override mpd ConvertPercent(etv context, double percent)
{
double fraction = percent / 100d;
phv result = mgb.dady(fraction * context.__n7b70fc1bdb40955100c73d5b().ffrw().dche(fjz.brgv));
return result;
}
}
