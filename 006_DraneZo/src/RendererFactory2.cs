/*
 * Provider that always reports itself available and builds a FrameElementWriter and a
 * ContentProcessor from a DocumentContext2.
 */
using System.Collections.Generic;

internal sealed class RendererFactory2 : ProviderBase {
    /// <summary>
    /// GetNames returns this shared array itself, which holds one decoded name.
    /// </summary>
    private static string[] names = {
        StringDecoder2.GetString(1579565712)
    };
    public override IDocumentWriter2 CreateTarget(DocumentContext2 context) {
        List<SizedItem> pages = context.pageList;
        // Passes the context's page list and its initialization flag to the writer.
        return new FrameElementWriter(context, pages, context.GetIsInitialized());
    }
    public override IVisitorAccept TryResolve(DocumentContext2 context) {
        return new ContentProcessor(context);
    }
    public override bool IsAvailable() {
        return true;
    }
    public override string[] GetNames() {
        return names;
    }
}
