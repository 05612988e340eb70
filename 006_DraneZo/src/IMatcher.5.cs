/*
 * Tests whether an item is accepted and advances a position, passed by reference, up to a limit.
 */
using DraneZo;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo.Facades;

internal interface IMatcher : srh
{
    bool Accepts(wex item);
    bool Advance(wex item, ref int position, int limit);
}
