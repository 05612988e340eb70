/*
 * Bundles what a rendering pass needs: a page writer, render settings, the current renderer, four
 * injected collaborators, a label, a sequence counter and a string-keyed map of section nodes.
 * Most getters delegate to the page writer on each call, so they reflect its current state rather
 * than values captured at construction. The counter and the map are mutable state shared by every
 * holder of the same context.
 */
using System.Collections.Generic;

internal sealed class RenderContext4 {
    private string label;

    private IGraphicsContext options;

    private IBuilderFactory secondaryConfig;

    private ResourceProvider3 tertiaryConfig;

    private INamespaceRegistry quaternaryConfig;

    private int sequence;
    private readonly PageWriter2 pageWriter;
    private readonly RenderSettings5 renderSettings;
    private DocumentRenderer3 renderer;
    /// <summary>
    /// GetRegistry exposes this map directly, so callers add and read entries in place. Each
    /// context starts with its own empty map.
    /// </summary>
    private readonly Dictionary<string, SectionNode> registry = [];
    public RenderContext4(PageWriter2 a, RenderSettings5 b, DocumentRenderer3 c, IGraphicsContext d, IBuilderFactory e, ResourceProvider3 f, INamespaceRegistry g) {
        pageWriter = a;
        renderer = c;
        renderSettings = b;
        // The four collaborators are set only here, through private setters, so they stay fixed
        // for the context's lifetime.
        SetOptions(d);
        SetSecondaryConfig(e);
        SetTertiaryConfig(f);
        SetQuaternaryConfig(g);
    }
    internal string GetLabel() => label;
    internal void SetLabel(string a) {
        label = a;
    }
    internal IGraphicsContext GetOptions() => options;
    private void SetOptions(IGraphicsContext a) {
        options = a;
    }
    internal IBuilderFactory GetSecondaryConfig() => secondaryConfig;
    private void SetSecondaryConfig(IBuilderFactory a) {
        secondaryConfig = a;
    }
    internal ResourceProvider3 GetTertiaryConfig() => tertiaryConfig;
    private void SetTertiaryConfig(ResourceProvider3 a) {
        tertiaryConfig = a;
    }
    internal INamespaceRegistry GetQuaternaryConfig() => quaternaryConfig;
    private void SetQuaternaryConfig(INamespaceRegistry a) {
        quaternaryConfig = a;
    }
    /// <summary>
    /// Pre-increments from 0, so the first call returns 1, the next 2, and so on.
    /// </summary>
    internal int NextSequence() => ++sequence;
    internal RenderSettings5 GetHost() => renderSettings;
    internal ResourceManager2 GetDocumentWriter() => pageWriter.GetPainter();
    internal ReportSection GetReportSection() => pageWriter.GetCanvas();
    internal ComponentRegistry4 GetMetadata() => pageWriter.GetRegistry();
    internal OutlineTree GetRenderer() => pageWriter.GetImages();
    internal RecordMetadata2 GetDataSource() => pageWriter.GetSettings();
    internal ScopedBlock GetLookup() => pageWriter.GetAnnotations();
    internal DocumentEncryptionHandler GetWriter() => pageWriter.GetSignature();
    /// <summary>
    /// Casts whatever frame is on top of the renderer's stack; if that frame is not a RenderState,
    /// the cast throws InvalidCastException.
    /// </summary>
    internal DocumentRenderer3.RenderState GetEnvironment() => (DocumentRenderer3.RenderState)renderer.PeekFrame();
    /// <summary>
    /// Enabled exactly when the render settings report a valid mode.
    /// </summary>
    internal bool IsEnabled() => renderSettings.HasValidMode();
    internal PageWriter2 GetFactory() => pageWriter;
    internal Dictionary<string, SectionNode> GetRegistry() => registry;
}
