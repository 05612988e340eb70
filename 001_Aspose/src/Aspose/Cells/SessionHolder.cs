/*
 * Keeps a ChartTitle and one TintPalette created from it in the constructor; GetSession returns
 * that same instance on every call.
 */
namespace Aspose.Cells
{
    internal sealed class SessionHolder
    {
        [FieldFlag]
        ChartTitle title;
        TintPalette session;

        internal SessionHolder(ChartTitle owner)
        {
            title = owner;
            session = new TintPalette(owner);
        }

        internal TintPalette GetSession()
        {
            return session;
        }
    }
}
