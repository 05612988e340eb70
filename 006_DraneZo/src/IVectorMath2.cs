/*
 * Combines two BoundValue operands, returning one or writing into a given result.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using DraneZo.Text;
internal interface IVectorMath2
{
BoundValue Combine(BoundValue first, BoundValue second);
void Apply(BoundValue first, BoundValue second, BoundValue result);
}
