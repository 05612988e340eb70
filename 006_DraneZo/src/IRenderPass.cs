/*
 * Render pass with four steps: prepare with items and a context, attach a target, begin and end.
 */
using System.Collections.Generic;
internal interface IRenderPass {
    void Prepare(List<plz> items, jqj context);
    void Attach(bgb target);
    void Begin();
    void End();
}
