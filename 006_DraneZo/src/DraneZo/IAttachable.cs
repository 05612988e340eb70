/*
 * Contract with two Attach overloads, one taking an anchor and one taking a target.
 */
#pragma warning disable 1591

namespace DraneZo;

internal interface IAttachable
{
    void Attach(IPathAnchor anchor);

    void Attach(IPathTarget target);
}
