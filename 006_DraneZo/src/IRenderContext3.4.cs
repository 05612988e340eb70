/*
 * Render context with Begin, End and Reset steps, a render call over items and layers with a clip
 * flag, and a result getter.
 */
using System.Collections.Generic;

internal interface IRenderContext3
{
    void Render(IRenderContext2 context, IStreamSession session, List<RenderItem> items, bool clip, List<RenderLayer> layers);
    RenderResult GetResult();
    void Begin();
    void End();
    void Reset();
}
