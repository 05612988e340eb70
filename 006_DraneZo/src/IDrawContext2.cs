/*
 * Drawing context with Begin, group bracketing through BeginGroup and EndGroup, a state getter,
 * and Reset.
 */
using System.Collections.Generic;

internal interface IDrawContext2
{
    void Begin(IRenderContext2 p0, IStreamContext p1, List<kkl> p2, bool p3, List<umd> p4);
    yk GetState();
    void BeginGroup();
    void EndGroup();
    void Reset();
}
