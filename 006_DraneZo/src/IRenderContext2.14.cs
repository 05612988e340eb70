/*
 * Render context with current and indexed shape state, a depth counter, and paired Save/Restore
 * and BeginGroup/EndGroup calls.
 */
using System;
using DraneZo.Text;
interface IRenderContext2 : IGraphicsContext2
{
    IShapeProperties GetState();
    int GetDepth();
    IShapeProperties GetStateAt(int p0);
    void Save();
    void Restore();
    void BeginGroup();
    void EndGroup();
    void SetDepth(int p0);
    void Clear();
    void Apply(int p0, gbf p1);
    void Flush2();
    void Rasterize(global::System.Char[] p0, global::System.Int32[] p1, global::System.Int32[] p2, global::System.Boolean p3);
}
