/*
 * Declares a set of render results that can add one item or a whole other set, test membership,
 * remove a result and clone itself.
 */
using DraneZo;
using DraneZo.Text;

internal interface IRenderResultSet
{
    void Add(ire item);
    void Add(IRenderResultSet items);
    bool Contains(RenderResult result);
    bool Remove(RenderResult result);
    IRenderResultSet Clone();
}
