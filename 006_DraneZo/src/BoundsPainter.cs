/*
 * Passes the ybr context's values, a SizeF and a renderHiResTile flag to the current handler's
 * clhp.
 */
using System.Drawing;

internal sealed class BoundsPainter : GuardedOperation
{
  protected override void Execute()
  {
    ybr current = this.GetContext() as ybr;
    this.GetCurrentHandler().clhp(current.bzjy(), current.bzjz(), new SizeF((float) current.gcid(), (float) current.gcie()), current.bzka() == hnm.hnn.renderHiResTile);
  }
}
