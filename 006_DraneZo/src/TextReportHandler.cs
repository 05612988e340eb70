/*
 * Claims stream contexts whose inner context is a VectorHolder, writes decoded report text with a
 * scope value to the output, then hands the context to Dispatch.
 */
using System.IO;

internal sealed class TextReportHandler : NotifierBase
{
    public override bool Accept(StreamContext context)
    {
        return context.GetContext() is VectorHolder;
    }

    public override void Process(StreamContext context)
    {
        StreamWriter writer = new StreamWriter(context.GetOutput());
        writer.WriteLine(StringDecoder2.DecodeString(1580262961));
        writer.Write(StringDecoder2.DecodeString(1580263129), context.GetScope().ceub().drlz());
        // Flushing before Dispatch pushes the buffered text into the output first.
        writer.Flush();

        Dispatch(context);
    }
}
