/*
 * Execute writes nothing unless a sink is set. When one is set, it writes a decoded raw prefix
 * first and then lets the sink write itself.
 */
using System.Collections.Generic;

internal abstract class ResourceEmitterBase : SlideJumpAction
{
    protected TextAnnotation2 sink;

    internal abstract void RegisterTargets(IDictionary<string, TextAnnotation2> resources);

    public override void Execute(PdfWriter2 writer)
    {
        if (sink != null)
        {
            writer.WriteRaw(StringDecoder2.GetString(1580290273));
            sink.WriteTo(writer);
        }
    }
}
