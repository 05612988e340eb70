/*
 * A render pass with Begin, End and Reset hooks, a Render call that takes annotations and layers,
 * and a result getter.
 */
using System.Collections.Generic;

internal interface IRenderPass
{
    void Render(NodeContext context, IRenderSession2 session, List<Annotation2> annotations, bool final, List<LayerInfo> layers);

    IStyleRef GetResult();

    void Begin();

    void End();

    void Reset();
}
