/// <summary>
/// Handler for contexts whose bdom is a FrameRequest.
/// </summary>
internal sealed class ReportWriter : HandlerBaseNm {
    public override bool CanHandle(RequestContext context) {
        return context.bdom() is FrameRequest;
    }
    public override void __n885705babf0998abc05e8e3b(RequestContext context) {
        // Writes a fixed line and a formatted ekdj value to the context's stream.
        System.IO.StreamWriter writer = new System.IO.StreamWriter(context.bdos());
        writer.WriteLine(StringTable.bbaj(1814613716));
        writer.Write(StringTable.bbaj(1814613676), (object)context.bdoo().fmup().ekdj());
        // Flushed before doat so the text reaches the stream before the context is passed on.
        writer.Flush();
        doat(context);
    }
}
