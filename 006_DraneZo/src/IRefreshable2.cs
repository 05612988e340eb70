/*
 * Declares a single parameterless Refresh call that returns nothing.
 */
using DraneZo;

internal interface IRefreshable2
{
void Refresh();
}
