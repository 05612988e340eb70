/*
 * Single-method contract to reset state.
 */
using System.Drawing.Drawing2D;
internal interface IReset
{
void Reset();
}
